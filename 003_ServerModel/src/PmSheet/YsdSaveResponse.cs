/*
 * Save response that returns only a sheet number to the caller.
 */
using System.Runtime.Serialization;

 

using Server.Model.items_talrorex;

namespace Server.Model.PmSheet
{
    public class YsdSaveResponse
    {
        [DataMember]
        public string sheet_no { get; set; }
    }

}
