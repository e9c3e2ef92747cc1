/*
 * Carries one branch's number and name, both serialized as data contract strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class BranchInfoQueryResponse
    {
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string branch_name { get; set; }
    }
}
