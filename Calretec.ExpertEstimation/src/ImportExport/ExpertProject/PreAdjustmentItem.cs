/*
 * Exports one pre-adjustment line as a line number, a comment and nullable labour, material, plant
 * and subcontract amounts. Each category can be left unset independently of the others.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "PreAdjustmentItem")]
    public class PreAdjustmentItem
    {
        [DataMember]
        public int PreAdjLineNumber { get; set; }

        [DataMember]
        public string PreAdjComment { get; set; }

        [DataMember]
        public decimal? PreAdjLabour { get; set; }

        [DataMember]
        public decimal? PreAdjMaterial { get; set; }

        [DataMember]
        public decimal? PreAdjPlant { get; set; }

        [DataMember]
        public decimal? PreAdjSubcontract { get; set; }
    }
}
