/*
 * Returns a list of stock-count sheet master rows and a Message string from a query.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //移动盘点查询(Json)
    public class DySheetSelResponse
    {
        [DataMember]
        public List<t_im_sheet_master> master { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
