using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 单角度新增/编辑返回实体
    /// </summary>
    [Serializable]
    [DataContract]
    public class DmSheetSaveResponse
    {
        /// <summary>
        /// 单头信息
        /// </summary>
        [DataMember]
        public t_im_sheet_master dmSheetMaster { get; set; }

        /// <summary>
        /// 返回值 000=成功
        /// </summary>
        [DataMember]
        public string result { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        [DataMember]
        public string message { get; set; }

        /// <summary>
        /// 单号
        /// </summary>
        [DataMember]
        public string item_no { get; set; }
    }
}
