/*
 * Holds the details sent to add a member record. Every value is a plain string, so nothing is
 * typed, parsed or checked here, and any field that is left out arrives as null.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 新增会员资料
    /// </summary>
    [Serializable]
    [DataContract]
    public class AddVipInfoRequest
    {
        [DataMember]
        public String operId { get; set; }
        [DataMember]
        public String vipType { get; set; }
        [DataMember]
        public String vipNo { get; set; }
        [DataMember]
        public String vipName { get; set; }
        [DataMember]
        public String gender { get; set; }
        /// <summary>
        /// birthday and mobile travel as text, so their formats are left to whatever reads them.
        /// </summary>
        [DataMember]
        public String birthday { get; set; }
        [DataMember]
        public String mobile { get; set; }
        [DataMember]
        public String email { get; set; }
        [DataMember]
        public String status_id { get; set; }
        [DataMember]
        public String memo { get; set; }

    }
}
