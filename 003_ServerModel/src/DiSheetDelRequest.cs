/*
 * Names the sheet to delete by its sheet number only.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DiSheetDelRequest
    {
        [DataMember]
        public string sheet_no { get; set; }
    }
}
