/*
 * Describes one operator for download: id, name, two password fields, status, type, branch,
 * several grant settings, discount limits and further flag strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //操作员基本信息下载(Json)
    public class DownloadoperatorResponse
    {
        [DataMember]
        public string oper_id { get; set; }
        [DataMember]
        public string oper_name { get; set; }
        /// <summary>
        /// oper_pw and confirm_pw are ordinary string data members, so whatever they hold is
        /// written out with the rest of the object.
        /// </summary>
        [DataMember]
        public string oper_pw { get; set; }
        [DataMember]
        public string oper_status { get; set; }
        [DataMember]
        public string oper_type { get; set; }
        /// <summary>
        /// last_time is a string, not a DateTime, so this type checks and converts no date format.
        /// </summary>
        [DataMember]
        public string last_time { get; set; }
        [DataMember]
        public decimal output_rate { get; set; }
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string data_grant { get; set; }
        [DataMember]
        public string confirm_pw { get; set; }
        [DataMember]
        public string cash_grant { get; set; }
        /// <summary>
        /// limit_discount, save_discount and output_rate are decimals, and this type enforces no
        /// range on them.
        /// </summary>
        [DataMember]
        public decimal limit_discount { get; set; }
        [DataMember]
        public decimal save_discount { get; set; }
        [DataMember]
        public string contral_center { get; set; }
        [DataMember]
        public string price_grant { get; set; }
        [DataMember]
        public string group_id { get; set; }
        [DataMember]
        public string oper_flag { get; set; }
        [DataMember]
        public string charge { get; set; }
        [DataMember]
        public string area_manager { get; set; }
        [DataMember]
        public string grant_type { get; set; }
    }
}
