/*
 * Response shapes for PM sheet queries: master rows with a message, master rows with their detail
 * rows, or one sheet number with its status; none holds logic.
 */
using Server.Model.items_talrorex;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Server.Model
{
    [DataContract]
    [System.Serializable]
    public class PmSheetSelResponse
    {
        [DataMember]
        public List<t_pm_sheet_master> master { get; set; }

        [DataMember]
        public string Message { get; set; }
    }

    [DataContract]
    [System.Serializable]
    public class PmSheetSelResponseSingle
    {
        [DataMember]
        public List<t_pm_sheet_master> master { get; set; }
        /// <summary>
        /// Detail rows are a separate list, and nothing here links each one to a master row.
        /// </summary>
        [DataMember]
        public List<t_pm_sheet_detail> detail { get; set; }

    }

    public class SheetStatusResponse
    {
        [DataMember]
        public string sheet_no { get; set; }
        [DataMember]
        public string sheet_status { get; set; }
    }


}
