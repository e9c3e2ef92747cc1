/*
 * Wraps a single sheet master as the whole end-sheet request.
 */
using System;
using System.Runtime.Serialization;

namespace Server.Model
{
    [Serializable]
    [DataContract]
    public class ApSheetEndSheetRequest
    {
        [DataMember]
        public t_im_sheet_master Master { get; set; }
    }
}
