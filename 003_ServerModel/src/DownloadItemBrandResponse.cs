/*
 * Describes one brand in a download by its item_brandno code and its item_brandname text, both
 * serialized strings.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //商品品牌下载
    public class DownloadItemBrandResponse
    {
        [DataMember]
        public string item_brandno { get; set; }
        [DataMember]
        public string item_brandname { get; set; }
    }
}
