using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 
    /// </summary>
    [DataContract]
    [Serializable]
    public class MobilePaymentParam
    {

        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string Code { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P1 { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P2 { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P3 { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P4 { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P5 { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P6 { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P7 { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P8 { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string P9 { get; set; }
    }
}
