/*
 * Pairs a branch number with a posId value, both serialized as data contract strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class DevicePosInfo
    {
        [DataMember]
        public string branchno { get; set; }
        [DataMember]
        public string posId { get; set; }
    }
}
