/*
 * Pairs a member card type id with its display name as a data contract.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class t_rm_vip_type
    {
        [DataMember]
        public string type_id { get; set; }
        [DataMember]
        public string type_name { get; set; }
    }
}
