/*
 * Picks the sheet to import by trans number, sheet number and branch number, all sent as strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DoSheetImportResquest
    {
        [DataMember]
        public string trans_no { get; set; }

        [DataMember]
        public string sheet_no { get; set; }

        [DataMember]
        public string branch_no { get; set; }
    }
}
