/*
 * Request contracts for operator login and POS permission checks, sent as data contracts and also
 * marked [Serializable]. OperPosGrantRequest repeats the login ID and password and adds a grant
 * name.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 经办人登录请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class OperatorLogin
    {
        //请求经办人登录ID
        [DataMember]
        public string OperId { get; set; }
        //请求经办人登录密码
        [DataMember]
        public string Password { get; set; }
    }

    /// <summary>
    /// Adds no members, so it serializes exactly the OperId and Password it inherits from
    /// OperatorLogin, under its own contract type.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class OperatorCashierLogin : OperatorLogin
    { 
    
    }
    /// <summary>
    /// 经办人POS权限请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class OperPosGrantRequest
    {
        //请求经办人登录ID
        [DataMember]
        public string OperId { get; set; }
        //请求经办人登录密码
        [DataMember]
        public string Password { get; set; }
        //请求经办人权限名
        [DataMember]
        public string Grant { get; set; }
    }
    /// <summary>
    /// 经办人POS权限验证请求类
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class OperPosGrantCheck : OperPosGrantRequest
    { 
    
    }
}
