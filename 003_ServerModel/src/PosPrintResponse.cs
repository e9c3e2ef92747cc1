/*
 * Reply to a POS print job, carrying only a message string.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class PosPrintResponse 
    {
        [DataMember]
        public string message { get; set; }
    }
}
