/*
 * Describes one supplier in a download by its supcust_no code and its sup_name text.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //供应商下载(Json)
    public class DownLoadSupResponse
    {
        [DataMember]
        public string supcust_no { get; set; }
        [DataMember]
        public string sup_name { get; set; }
    }
}
