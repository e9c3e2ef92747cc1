/*
 * Identifies a stock-count sheet to edit by its sheet_no, trans_no and branch_no, all serialized
 * as strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //移动盘点单据修改请求条件(Json)
    public class DySheetEditRequest
    {
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string trans_no { get; set; }
        [DataMember]
        public string branch_no { get; set; }
    }
}
