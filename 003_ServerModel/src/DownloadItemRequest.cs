/*
 * Filters an item download by the Clsno string and carries the Index and Size integers, which
 * default to 0 when unset.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //商品基本属性下载条件(Json)
    public class DownloadItemRequest
    {
        [DataMember]
        public string Clsno { get; set; }
        //服务端专用
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public int Size { get; set; }
    }
}
