/*
 * Returns only a message string from the delete call.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DiSheetDelResponse
    {
        [DataMember]
        public String message { get; set; }
    }
}
