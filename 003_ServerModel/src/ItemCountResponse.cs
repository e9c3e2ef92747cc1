/*
 * Returns a single itemCount integer, which is 0 when it is not set.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class ItemCountResponse
    {
        [DataMember]
        public int itemCount { get; set; }
    }
}
