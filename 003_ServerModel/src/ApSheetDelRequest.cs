/*
 * Names the sheet to delete by its sheet number alone.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class ApSheetDelRequest
    {
        [DataMember]
        public string sheet_no { get; set; }
    }
}
