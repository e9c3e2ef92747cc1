/*
 * Carries one transfer sheet header between the service and its clients as a data contract, and
 * every field is a serialized member. Date-like values such as pay_date, oper_date, work_date and
 * valid_date are plain strings, so no parsing or format check happens here and callers must agree
 * on the text format. Clone gives a separate header that can be edited without touching the
 * original.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public  class t_im_sheet_master : BaseEntity,ICloneable
    {
        public t_im_sheet_master(){}
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string trans_no { get; set; }
        [DataMember]
        public string db_no { get; set; }
        [DataMember]
        public string branch_no { get; set; }
        [DataMember]
        public string d_branch_no { get; set; }
        [DataMember]
        public string voucher_no { get; set; }
        [DataMember]
        public string supcust_no { get; set; }
        [DataMember]
        public string coin_no { get; set; }
        [DataMember]
        public string pay_way { get; set; }
        [DataMember]
        public string pay_date { get; set; }
        [DataMember]
        public string approve_flag { get; set; }
        [DataMember]
        public string oper_date { get; set; }
        [DataMember]
        public string work_date { get; set; }
        [DataMember]
        public string order_man { get; set; }
        [DataMember]
        public string oper_id { get; set; }
        [DataMember]
        public string confirm_man { get; set; }
        [DataMember]
        public string trans_flag { get; set; }
        [DataMember]
        public string acct_flag { get; set; }
        /// <summary>
        /// sheet_amt and total_qty are non-nullable, so a header built with the default
        /// constructor, or deserialized without these members, reads 0 rather than empty.
        /// </summary>
        [DataMember]
        public decimal sheet_amt { get; set; }
        [DataMember]
        public string branch_flag { get; set; }
        [DataMember]
        public string com_flag { get; set; }
        [DataMember]
        public string in_flag { get; set; }
        [DataMember]
        public string memo { get; set; }
        [DataMember]
        public string other3 { get; set; }
        [DataMember]
        public int total_qty { get; set; }
        [DataMember]
        public string branch_name { get; set; }
        [DataMember]
        public string d_branch_name { get; set; }
        [DataMember]
        public int print_num { get; set; }
        [DataMember]
        public string other_appr_flag { get; set; }
        [DataMember]
        public string other_appr_man { get; set; }
        [DataMember]
        public string other_appr_date { get; set; }
        [DataMember]
        public string com_flag1 { get; set; }
        [DataMember]
        public string valid_date { get; set; }
        [DataMember]
        public string order_status { get; set; }
        [DataMember]
        public string modified_id { get; set; }
        [DataMember]
        public string modified_date { get; set; }
		[DataMember]
        public string md_flag { get; set; }

        #region ICloneable 成员

        /// <summary>
        /// Returns a shallow MemberwiseClone; the members declared here are strings and value
        /// types, so reassigning one of them on the copy never changes the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
