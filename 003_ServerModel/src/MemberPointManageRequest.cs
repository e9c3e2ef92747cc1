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
    public class MemberPointManageRequest
    {
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_type { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_vipNo { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string oper_id { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string branch_no { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_flow_no { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal adec_consume_num { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal adec_consume_amt { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public decimal adec_sav_amt { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string as_card_pass { get; set; }
        /// <summary>
        /// 
        /// </summary>
        [DataMember]
        public string memo { get; set; }
    }
}
