/*
 * Returns the imported sheet masters and their detail lines as two lists; either one comes through
 * null when it is not sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    /// <summary>
    /// 调用webservice方法返回值
    /// </summary>
    [Serializable]
    [DataContract]
    public class DiSheetImportResponse
    {
        [DataMember]
        public List<t_im_sheet_master> master { get; set; }

        [DataMember]
        public List<t_im_sheet_detail> detail { get; set; }
    }
}
