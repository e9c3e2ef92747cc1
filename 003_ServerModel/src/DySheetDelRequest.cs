/*
 * Names the stock-count sheet to delete by its sheet_no string alone.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //移动盘点删除请求(Json)
    public class DySheetDelRequest
    {
        [DataMember]
        public string sheet_no { get; set; }
    }
}
