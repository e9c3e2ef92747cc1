/*
 * Maps one item number to one barcode string, so an item with several barcodes needs several
 * instances.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //商品条码下载
    public class DownloadItemBarcodeResponse
    {
        [DataMember]
        public string item_no { get; set; }
        [DataMember]
        public string item_barcode { get; set; }
    }
}
