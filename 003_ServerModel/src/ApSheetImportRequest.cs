/*
 * Selects the sheet to import by its sheet number and branch number.
 */
using System.Runtime.Serialization;

namespace Server.Model
{
       public class  ApSheetImportRequest
       {
           [DataMember]
           public string sheet_no { get; set; }

           [DataMember]
           public string branch_no { get; set; }

       }
}
