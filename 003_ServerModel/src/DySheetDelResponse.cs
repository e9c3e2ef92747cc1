/*
 * Carries only a message string back from a stock-count sheet delete.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //移动盘点删除返回(Json)
    public class DySheetDelResponse
    {
        [DataMember]
        public string message { get; set; }
    }
}
