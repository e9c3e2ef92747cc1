/*
 * Holds the header of one printed sheet: document and branch numbers, customer or supplier
 * details, operator, dates and money totals. It inherits from BaseEntity and adds Clone for a copy
 * that can be edited without touching the original.
 */
using System;
using System.Runtime.Serialization;


namespace Server.Model
{
    /// <summary>
    /// PosPrintSheetMaster实体类
    /// </summary>
    [Serializable]
    [DataContract]
    public class PosPrintSheetMaster : BaseEntity, ICloneable
    {
        #region Model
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
        /// <summary>
        /// Dates are kept as plain strings, so no format or range is checked here.
        /// </summary>
        [DataMember]
        public string pay_date { get; set; }
        [DataMember]
        public string approve_flag { get; set; }
        [DataMember]
        public string oper_date { get; set; }
        [DataMember]
        public string work_date { get; set; }
        [DataMember]
        public string valid_date { get; set; }
        [DataMember]
        public string memo { get; set; }
        [DataMember]
        public string order_man { get; set; }
        [DataMember]
        public string oper_id { get; set; }
        [DataMember]
        public string confirm_man { get; set; }
        [DataMember]
        public string branch_name { get; set; }
        [DataMember]
        public string d_branch_name { get; set; }
        [DataMember]
        public string supcust_name { get; set; }
        [DataMember]
        public string supcust_addr { get; set; }
        [DataMember]
        public string oper_name { get; set; }
        /// <summary>
        /// These five members lack DataMember, so under the class's DataContract they are left out
        /// of data-contract serialization and arrive as 0 or null on the other side.
        /// </summary>
        public decimal sheet_amt { get; set; }
        public decimal non_pay_money { get; set; }
        public decimal pay_money { get; set; }
        public decimal sum_money { get; set; }
        public string supcust_tel { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow, but the members declared here are strings and decimals, so
        /// editing a copy's values never changes the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
