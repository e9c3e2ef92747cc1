/*
 * Describes a report query by ReportName, page size and index, and typeCode, along with a list of
 * GeneralQueryParam entries. Each entry carries a name, a DataType code and separate string, int
 * and decimal value slots.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class GeneralQueryRequest
    {
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int PageIndex { get; set; }
        [DataMember]
        public int typeCode { get; set; }
        [DataMember]
        public List<GeneralQueryParam> QueryParams { get; set; }
    }

    [DataContract]
    [Serializable]
    public class GeneralQueryParam
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int DataType { get; set; }
        /// <summary>
        /// All three value slots always travel together, so the ones a parameter does not use still
        /// arrive as null or 0.
        /// </summary>
        [DataMember]
        public string StrData { get; set; }
        [DataMember]
        public int IntData { get; set; }
        [DataMember]
        public decimal DecData { get; set; }

    }
}
