/*
 * Returns the saved master row, a message string and one item_no string from a stock-count save.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //移动盘点保存返回(Json)
    public class DySheetSaveResponse
    {
        [DataMember]
        public t_im_sheet_master dyMaster { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public string item_no { get; set; }
    }
}
