using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 新增商品
    /// </summary>
    [Serializable]
    [DataContract]
    public class AddItemInfoRequest : t_bd_item_info
    {
        //商店编码
       [DataMember]
    	public string branch_no{get;set;}

       //操作类型
       [DataMember]
        public string oper_type { get; set; }
    }
}
