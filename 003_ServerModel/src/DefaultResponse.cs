/*
 * Minimal response payload: one string, Temp, serialized by data contract.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model {
    [Serializable]
    [DataContract]
    public class DefaultResponse {
        [DataMember]
        public String Temp { get; set; }
    }
}
