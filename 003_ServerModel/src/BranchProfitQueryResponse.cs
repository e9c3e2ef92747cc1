/*
 * Reports one branch's sales and profit figures for an oper_date in three parallel groups, avg_,
 * so_ and pos_, each with an amount, a cost, a profit amount and a rate, serialized as a data
 * contract.
 */
using System;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class BranchProfitQueryResponse
    {
        [DataMember]
        public string branch_no { get; set; }             
        [DataMember]
        public string branch_name { get; set; }             
        [DataMember]
        public string oper_date { get; set; }             
        /// <summary>
        /// All figures are non-nullable decimals, so a group with no data reads 0. The class
        /// computes nothing, and each profit and rate value is whatever the service filled in.
        /// </summary>
        [DataMember]
        public decimal sale_amt { get; set; }             
        [DataMember]
        public decimal avg_costamt { get; set; }             
        [DataMember]
        public decimal kb_amt2 { get; set; }             
        [DataMember]
        public decimal avg_profitamt { get; set; }             
        [DataMember]
        public decimal avg_rate { get; set; }             
        [DataMember]
        public decimal so_amt { get; set; }             
        [DataMember]
        public decimal so_cost { get; set; }             
        [DataMember]
        public decimal so_profitamt { get; set; }             
        [DataMember]
        public decimal so_rate { get; set; }             
        [DataMember]
        public decimal pos_amt { get; set; }             
        [DataMember]
        public decimal pos_cost { get; set; }             
        [DataMember]
        public decimal pos_profitamt { get; set; }             
        [DataMember]
        public decimal pos_rate { get; set; }      
    }
}
