/*
 * Filters an operator download by one branch_no string and carries the Index and Size integers,
 * which default to 0 when unset.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //操作员基本信息下载条件(Json)
    public class DownloadoperatorRequest
    {
        [DataMember]
        public string branch_no { get; set; }
        //服务端专用
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public int Size { get; set; }
    }
}
