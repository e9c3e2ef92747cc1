/*
 * Bundles a POS print job: report name, sheet amount and operator as strings, plus the sheet
 * header as a PosPrintSheetMaster.
 */
using System.Runtime.Serialization;

namespace Server.Model
{
    public class PosPrintRequest 
    {
        [DataMember]
        public string reportname { get; set; }
        [DataMember]
        public string sheetamt { get; set; }
        [DataMember]
        public string printoperator { get; set; }
        [DataMember]
        public PosPrintSheetMaster master { get; set; }
    }
}
