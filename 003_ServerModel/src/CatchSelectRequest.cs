/*
 * Sends only an iPad unique identifier for the lookup.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class CatchSelectRequest
    {

        [DataMember]
        public string iPadUid { get; set; }
    }
}
