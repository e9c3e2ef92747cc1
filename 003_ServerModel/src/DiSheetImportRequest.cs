/*
 * Passes the sheet number and branch number that pick which sheet to import.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 调用webservice方法传值
    /// </summary>
    [Serializable]
    [DataContract]
    public class DiSheetImportRequest
    {
        [DataMember]
        public string sheet_no { get; set; }

        [DataMember]
        public string branch_no { get; set; }

    }
}
