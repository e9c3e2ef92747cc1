using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Server.Model.items_talrorex
{
    /// <summary>
    /// 供应商基本信息表
    /// </summary>
    [Serializable]
    [DataContract]
    public class t_bd_supcust_info
    {
        /// <summary>
        /// 供应商编码
        /// </summary>
        [DataMember]
        public string supcust_no { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        [DataMember]
        public string sup_name { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        [DataMember]
        public string sup_man { get; set; }

        /// <summary>
        /// 电话号码
        /// </summary>
        [DataMember]
        public string sup_tel { get; set; }

        /// <summary>
        /// 供应/卖场属性
        /// </summary>
        [DataMember]
        public string sale_way { get; set; }

        /// <summary>
        /// 结算分公司
        /// </summary>
        [DataMember]
        public string settle_branch { get; set; }

        /// <summary>
        /// 结算方式
        /// </summary>
        [DataMember]
        public string check_out_flag { get; set; }

        /// <summary>
        /// 账期
        /// </summary>
        [DataMember]
        public double check_out_day { get; set; }
    }
}
