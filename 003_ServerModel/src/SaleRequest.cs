/*
 * Declares SaveSaleflowJC, one sale line as sent for saving (SaveSaleflowJCRequest carries a list
 * of them), and OrderSaleDataRequest, which pairs a list of sale rows with a list of pay rows.
 * Most price and quantity members are decimal?, so null stays distinct from 0 on the wire.
 * flow_id, in_price, oper_date and item_oo are not nullable and take their defaults (0,
 * DateTime.MinValue, false) when absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class SaveSaleflowJC
    {
        /// <summary>
        /// A decimal here but an int on BillPayFlow.flow_id, so copying a value from this member
        /// into that one needs an explicit cast.
        /// </summary>
        [DataMember]
        public decimal flow_id
        {
            get;
            set;
        }
        [DataMember]
        public string flow_no
        {
            get;
            set;
        }
        [DataMember]
        public string branch_no
        {
            get;
            set;
        }
        [DataMember]
        public string item_no
        {
            get;
            set;
        }
        [DataMember]
        public decimal? source_price
        {
            get;
            set;
        }
        [DataMember]
        public decimal? sale_price
        {
            get;
            set;
        }
        [DataMember]
        public decimal? cost_price
        {
            get;
            set;
        }
        [DataMember]
        public decimal? sale_qnty
        {
            get;
            set;
        }
        /// <summary>
        /// sale_money is not derived from the other members. For example, a quantity of 2 at 3.50
        /// gives 7.00 here only if the producer computed it.
        /// </summary>
        [DataMember]
        public decimal? sale_money
        {
            get;
            set;
        }
        [DataMember]
        public string sell_way
        {
            get;
            set;
        }

        [DataMember]
        public string oper_id
        {
            get;
            set;
        }

        [DataMember]
        public string sale_man
        {
            get;
            set;
        }

        /// <summary>
        /// A real DateTime, unlike the string dates in other contracts. The serializer writes it as
        /// an xsd:dateTime, and its Kind decides whether an offset is written. It reads as
        /// DateTime.MinValue if absent.
        /// </summary>
        [DataMember]
        public System.DateTime oper_date
        {
            get;
            set;
        }

        [DataMember]
        public decimal in_price
        {
            get;
            set;
        }

        [DataMember]
        public string card_id
        {
            get;
            set;
        }

        [DataMember]
        public string card_no
        {
            get;
            set;
        }

        [DataMember]
        public string jc_flag
        {
            get;
            set;
        }

        /// <summary>
        /// jc_qty and ret_qty are nullable, so "not given" stays separate from a zero quantity.
        /// </summary>
        [DataMember]
        public decimal? jc_qty
        {
            get;
            set;
        }
        [DataMember]
        public string item_flag
        {
            get;
            set;
        }

        [DataMember]
        public bool item_oo
        {
            get;
            set;
        }

        [DataMember]
        public decimal? ret_qty
        {
            get;
            set;
        }
    }

    [Serializable]
    [DataContract]
    public class OrderSaleDataRequest
    {
        /// <summary>
        /// Both lists are null when omitted. Nothing in the type requires the two lists to have
        /// matching lengths or matching flows.
        /// </summary>
        [DataMember]
        public List<t_rm_order_saleflow> saleflowDH
        {
            get;
            set;
        }

        [DataMember]
        public List<t_rm_payflow> payflowDH
        {
            get;
            set;
        }
    }
}
