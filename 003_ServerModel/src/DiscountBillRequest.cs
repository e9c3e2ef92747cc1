using System;
using System.Collections.Generic;
using Server.Model.items_talrorex;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 折扣单传入实体
    /// </summary>
    [Serializable]
    [DataContract]
    public class DiscountBillRequest
    {
        /// <summary>
        /// 明细
        /// </summary>
        [DataMember]
        public List<t_rm_saleflow> Items { get; set; }

        /// <summary>
        /// 折扣类型
        /// </summary>
        [DataMember]
        public String DiscountType { get; set; }

        /// <summary>
        /// 折扣值
        /// </summary>
        [DataMember]
        public decimal DiscountValue { get; set; }

        /// <summary>
        /// 收银员账号
        /// </summary>
        [DataMember]
        public string cashier_id { get; set; }

        /// <summary>
        /// 收银员密码
        /// </summary>
        [DataMember]
        public string cashier_pw { get; set; }
    }
}
