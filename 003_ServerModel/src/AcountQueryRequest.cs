/*
 * Carries the branch number and flow number for a settlement query as strings; either one arrives
 * as null when it is left out.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 结算查询时传入实体
    /// </summary>
    [Serializable]
    [DataContract]
    public class AcountQueryRequest
    {
        [DataMember]
        public String branch_no { get; set; }
        [DataMember]
        public String flow_no { get; set; }
    }
}
