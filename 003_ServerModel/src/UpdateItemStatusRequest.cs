/*
 * Asks to set one item's status at one branch, given as the branch_no, item_no and new_status
 * strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class UpdateItemStatusRequest
    {
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string item_no { get; set; }
        [DataMember]
        public string new_status { get; set; }
    }
}
