/*
 * Holds one detail row of a sheet: its quantities, prices, amounts and tax as decimals, plus item
 * description strings carried alongside them. The class derives from BaseEntity and can be copied
 * through Clone. Every property except come_num is a data member.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    public class t_im_sheet_detail : BaseEntity, ICloneable
    {
        [DataMember]
        public string flow_id
        {
            get;
            set;
        }

        [DataMember]
        public string sheet_no { get; set; }

        [DataMember]
        public string item_no { get; set; }

        [DataMember]
        public decimal order_qty { get; set; }

        [DataMember]
        public decimal real_qty { get; set; }

        [DataMember]
        public decimal large_qty { get; set; }

        [DataMember]
        public decimal orgi_price { get; set; }

        [DataMember]
        public decimal valid_price { get; set; }

        [DataMember]
        public decimal sub_amt { get; set; }

        [DataMember]
        public decimal tax { get; set; }

        [DataMember]
        public decimal sale_price { get; set; }

        [DataMember]
        public string memo { get; set; }

        [DataMember]
        public string other3 { get; set; }

        /// <summary>
        /// come_num has no DataMember attribute, so data contract serializers skip it and it
        /// arrives as 0 on the other side. [Serializable] binary serialization still includes its
        /// backing field.
        /// </summary>
        public decimal come_num { get; set; }//本次来货数量

        [DataMember]
        public string in_flag { get; set; }//入库标记

        [DataMember]
        public decimal tax_amt { get; set; }

        [DataMember]
        public string item_stock { get; set; }//商品库存

        [DataMember]
        public string item_name { get; set; }//商品名称

        [DataMember]
        public string item_subno { get; set; }//商品货号

        [DataMember]
        public string item_clsno { get; set; }//商品小类

        [DataMember]
        public string unit_no { get; set; }//计量单位

        [DataMember]
        public string item_size { get; set; }//规格型号

        [DataMember]
        public string item_subname { get; set; }//商品简称

        [DataMember]
        public string purchase_spec { get; set; }//国际条码

        [DataMember]
        public string shipment_spec { get; set; }//出货条码

        [DataMember]
        public string combine_sta { get; set; }//组合标志

        /// <summary>
        /// PRICE_AMT and stock_qty are plain stored decimals, and nothing in this type computes
        /// them from the other fields.
        /// </summary>
        [DataMember]
        public decimal PRICE_AMT { get; set; }//价格组成合计

        [DataMember]
        public decimal stock_qty { get; set; }//序时账库存

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The decimals are copied by value and the strings
        /// are shared, which causes no trouble because strings cannot be changed in place. Fields
        /// inherited from BaseEntity are copied shallowly too, so any reference they hold is
        /// shared. The result is typed object, so callers must cast it back.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
