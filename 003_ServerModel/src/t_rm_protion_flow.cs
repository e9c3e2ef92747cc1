/*
 * Records one promotion row for a sale line, with promotion id, item, quantity, source and sale
 * prices, member card data and description, serialized as a data contract. Identity rests on
 * com_no alone: Equals and GetHashCode ignore every other field, so sets and dictionaries treat
 * two rows with the same com_no as one. Clone gives a shallow copy that compares equal to its
 * source.
 */
using System;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class t_rm_protion_flow : ICloneable
    {
        public t_rm_protion_flow() { }

        /// <summary>
        /// Assigns all twenty values by position. Many neighbouring parameters share a type, such
        /// as strings or nullable decimals, so passing two in swapped order, for example
        /// source_price and sale_price, compiles and silently stores the wrong value.
        /// </summary>
        public t_rm_protion_flow(
            String com_no
    , String flow_no
    , Nullable<Int32> pro_id
    , String branch_no
    , String item_no
    , Nullable<Decimal> sale_qty
    , Nullable<Decimal> source_price
    , Nullable<Decimal> sale_price
    , Nullable<Decimal> send_money
    , String special_type
    , String sheet_no
    , String pro_des
    , String give_type
    , String vip_flag
    , Nullable<Decimal> dec_rate
    , String card_id
    , String card_no
    , String oper_id
    , Nullable<DateTime> oper_date
    , String com_flag
            )
        {
            this.com_no = com_no;
            this.flow_no = flow_no;
            this.pro_id = pro_id;
            this.branch_no = branch_no;
            this.item_no = item_no;
            this.sale_qty = sale_qty;
            this.source_price = source_price;
            this.sale_price = sale_price;
            this.send_money = send_money;
            this.special_type = special_type;
            this.sheet_no = sheet_no;
            this.pro_des = pro_des;
            this.give_type = give_type;
            this.vip_flag = vip_flag;
            this.dec_rate = dec_rate;
            this.card_id = card_id;
            this.card_no = card_no;
            this.oper_id = oper_id;
            this.oper_date = oper_date;
            this.com_flag = com_flag;
        }


        [DataMember]
        public String com_no { get; set; }

        [DataMember]
        public String flow_no { get; set; }

        [DataMember]
        public Nullable<Int32> pro_id { get; set; }

        [DataMember]
        public String branch_no { get; set; }

        [DataMember]
        public String item_no { get; set; }

        [DataMember]
        public Nullable<Decimal> sale_qty { get; set; }

        [DataMember]
        public Nullable<Decimal> source_price { get; set; }

        [DataMember]
        public Nullable<Decimal> sale_price { get; set; }

        [DataMember]
        public Nullable<Decimal> send_money { get; set; }

        [DataMember]
        public String special_type { get; set; }

        [DataMember]
        public String sheet_no { get; set; }

        [DataMember]
        public String pro_des { get; set; }

        [DataMember]
        public String give_type { get; set; }

        [DataMember]
        public String vip_flag { get; set; }

        [DataMember]
        public Nullable<Decimal> dec_rate { get; set; }

        [DataMember]
        public String card_id { get; set; }

        [DataMember]
        public String card_no { get; set; }

        [DataMember]
        public String oper_id { get; set; }

        [DataMember]
        public Nullable<DateTime> oper_date { get; set; }

        [DataMember]
        public String com_flag { get; set; }

        #region ICloneable 成员

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// Uses ordinal string equality on com_no, so two rows whose com_no is null are equal; a
        /// null argument or an object of another type never is.
        /// </summary>
        public override bool Equals(object obj)
        {
            t_rm_protion_flow another = obj as t_rm_protion_flow;
            if (another != null)
            {
                if (another.com_no == this.com_no)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes only com_no, returning 0 for null, to stay consistent with Equals; changing
        /// com_no on a row already held in a hash set loses it from lookups.
        /// </summary>
        public override int GetHashCode()
        {
            return this.com_no == null ? 0 : this.com_no.GetHashCode();
        }
    }
}
