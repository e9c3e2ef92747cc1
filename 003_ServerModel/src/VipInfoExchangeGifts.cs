using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 兑换礼品
    /// </summary>
    [DataContract]
    [Serializable]
    public class VipInfoExchangeGifts
    {
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_branchNo { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_operId { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_cardId { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal an_accnum { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_gifts { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_memo { get; set; }
    }
}
