using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 单角度新增/编辑传入实体
    /// </summary>
    [Serializable]
    [DataContract]
    public class DmSheetSaveRequest
    {
        /// <summary>
        /// 单头信息
        /// </summary>
        [DataMember]
        public t_im_sheet_master dmMaster { get; set; }
        
        /// <summary>
        /// 单身
        /// </summary>
        [DataMember]
        public List<t_im_sheet_detail> DmDetail { get; set; }

        /// <summary>
        /// 单号
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }

        /// <summary>
        /// 操作方式 1=NEW 2=EDIT
        /// </summary>
        [DataMember]
        public int oper_type { get; set; }

        /// <summary>
        /// iPad唯一标识
        /// </summary>
        [DataMember]
        public string iPadUid { get; set; }
    }
}
