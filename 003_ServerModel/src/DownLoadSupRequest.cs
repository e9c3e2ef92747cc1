/*
 * Carries only the Index and Size integers for a supplier download, and both default to 0 if
 * unset.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //供应商下载条件(Json)
    public class DownLoadSupRequest
    {
        //服务端专用
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public int Size { get; set; }
    }
}
