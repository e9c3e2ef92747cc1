/*
 * Returns a list of sheet master rows and a Message string from a sales sheet query.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //销售查询查询 --正向单据处理(Json)
    public class DoSheetSelResponse
    {
        [DataMember]
        public List<t_im_sheet_master> master { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
