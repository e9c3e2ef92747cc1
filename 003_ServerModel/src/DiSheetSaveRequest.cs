/*
 * Sends a sheet master, its detail lines and a sheet number together for saving.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class DiSheetSaveRequest
    {
        [DataMember]
        public t_im_sheet_master diMaster { get; set; }

        /// <summary>
        /// The detail lines travel as a separate list beside the master rather than nested inside
        /// it.
        /// </summary>
        [DataMember]
        public List<t_im_sheet_detail> DiDetail { get; set; }

        [DataMember]
        public string sheet_no { get; set; }
        /// <summary>
        /// iPad唯一标识
        /// </summary>
        [DataMember]
        public string iPadUid { get; set; }
    }
}
