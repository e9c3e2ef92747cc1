/*
 * Holds the filter for a sales sheet query: date range, sheet number, operator, two branch
 * numbers, approval flag, transfer number and data grant branch, all as strings, plus the Index
 * and Size integers.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //销售单查询（带日期）条件(Json)
    public class DoSheetSelRequest
    {
        /// <summary>
        /// The begin and end times travel as plain strings, so this type checks and converts no
        /// date format.
        /// </summary>
        [DataMember]
        public string begintime { get; set; }
        [DataMember]
        public string endtime { get; set; }
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string oper_id { get; set; }
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string d_branch_no { get; set; }
        [DataMember]
        public string approveFalg { get; set; }
        [DataMember]
        public string TransNo { get; set; }
        [DataMember]
        public string DataGrantBranch { get; set; }
        //服务端专用
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public int Size { get; set; }
    }
}
