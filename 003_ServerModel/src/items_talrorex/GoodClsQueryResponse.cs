using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GoodClsQueryResponse
    {
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string type_no { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string type_name { get; set; }
    }
}
