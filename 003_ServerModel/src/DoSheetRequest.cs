using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 调整单新增传入实体
    /// </summary>
    [Serializable]
    [DataContract]
    public class DoSheetRequest
    {
        /// <summary>
        /// 单头信息
        /// </summary>
        [DataMember]
        public t_im_sheet_master doSheetMaster { get; set; }

        /// <summary>
        /// 新增的单身
        /// </summary>
        [DataMember]
        public List<t_im_sheet_detail> AddDoSheetDetail { get; set; }

        /// <summary>
        /// 修改的单身
        /// </summary>
        [DataMember]
        public List<t_im_sheet_detail> ModiDoSheetDetail { get; set; }

        /// <summary>
        /// 删除的单身
        /// </summary>
        [DataMember]
        public List<t_im_sheet_detail> DelDoSheetDetail { get; set; }

    }
}
