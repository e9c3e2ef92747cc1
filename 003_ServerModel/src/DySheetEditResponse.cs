/*
 * Returns stock-count master rows and detail rows as two separate lists, and each detail row
 * carries its own sheet_no.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [Serializable]
    //移动盘点单据修改请求返回(Json)
    public class DySheetEditResponse
    {
        [DataMember]
        public List<t_im_sheet_master> master { get; set; }
        [DataMember]
        public List<t_im_sheet_detail> detail { get; set; }
    }
}
