using System;
using System.Collections.Generic;
using Server.Model.items_talrorex;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 结算时传入实体
    /// </summary>
    [Serializable]
    [DataContract]
    public class AcountSettleRequest
    {
        /// <summary>
        /// 销售明细
        /// </summary>
        [DataMember]
        public List<t_rm_saleflow> Items { get; set; }

        /// <summary>
        /// 支付明细
        /// </summary>
        [DataMember]
        public List<t_rm_payflow> Paies { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [DataMember]
        public String VipNo { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        [DataMember]
        public String wOrderNo { get; set; }
    }
}
