/*
 * Returns a company name together with a branch name and branch number, each as a plain string.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 获取公司名称
    /// </summary>
    [Serializable]
    [DataContract]
    public class ComanyNameResponse
    {
        [DataMember]
        public String comName { get; set; }

        [DataMember]
        public String branchName { get; set; }

        [DataMember]
        public String branch_No { get; set; }
    }
}
