/*
 * Carries a new branch's number, name and user id as plain strings; any field the caller leaves
 * out comes through as null.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 新增门店资料
    /// </summary>
    [Serializable]
    [DataContract]
    public class AddBranchInfoRequest
    {
        [DataMember]
        public String branch_no { get; set; }
        [DataMember]
        public String branch_name { get; set; }
        [DataMember]
        public String user_id { get; set; }
    }
}
