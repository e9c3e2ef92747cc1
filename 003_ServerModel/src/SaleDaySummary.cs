/*
 * Groups a sales summary with a list of payment flow rows. The summary holds its start and end
 * dates as strings and sale_money and pay_amount as decimals.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Server.Model.items_talrorex;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class SaleDaySummary
    {
        [DataMember]
        public SaleDaySummaryInfo summary { get; set; }
        [DataMember]
        public List<t_rm_payflow> pay { get; set; }
    }

    [DataContract]
    [Serializable]
    public class SaleDaySummaryInfo
    {
        [DataMember]
        public string start_date { get; set; }
        [DataMember]
        public string end_date { get; set; }
        /// <summary>
        /// Both totals are plain stored values, and nothing in this type computes them from the pay
        /// list.
        /// </summary>
        [DataMember]
        public decimal sale_money { get; set; }
        [DataMember]
        public decimal pay_amount { get; set; }

    }
}
