/*
 * Sends a sheet master, its detail lines and a sheet number for saving, along with an operation
 * code and an iPad identifier. An operation code that is left out arrives as 0, which matches
 * neither documented value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DoSheetSaveRequest
    {
        [DataMember]
        public t_im_sheet_master  doMaster{ get; set; }

        [DataMember]
        public List<t_im_sheet_detail> DoDetail { get; set; }

        [DataMember]
        public string sheet_no { get; set; }

        /// <summary>
        /// 操作方式 1=NEW 2=EDIT
        /// </summary>
        [DataMember]
        public int oper_type { get; set; }

        /// <summary>
        /// iPad唯一标识
        /// </summary>
        [DataMember]
        public string iPadUid { get; set; }
    }
}
