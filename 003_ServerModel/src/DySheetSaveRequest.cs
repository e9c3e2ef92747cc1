/*
 * Sends a stock-count sheet to save: its master row, its detail rows, a separate sheet_no and an
 * iPadUid string.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //移动盘点保存请求(Json)
    public class DySheetSaveRequest
    {
        [DataMember]
        public t_im_sheet_master dyMaster { get; set; }
        [DataMember]
        public List<t_im_sheet_detail> DyDetail { get; set; }
        [DataMember]
        public string sheet_no { get; set; }
        /// <summary>
        /// iPadUid is a plain string, and this type checks no format on it.
        /// </summary>
        [DataMember]
        public string iPadUid { get; set; }
    }
}
