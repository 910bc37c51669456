/*
 * Describes one share spread into a schedule item from a source item, which is identified by its
 * line number and a hidden flag. It carries nullable labour, material, plant and subcontract
 * values.
 */
using Calretec.ExpertEstimation.Enums;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "SpreadAllocation")]
    public class SpreadAllocation
    {
        [DataMember]
        public int SourceItemLineNumber { get; set; }

        [DataMember]
        public bool SourceItemIsHidden { get; set; }

        [DataMember]
        public decimal? LabourValue { get; set; }

        [DataMember]
        public decimal? MaterialValue { get; set; }

        [DataMember]
        public decimal? PlantValue { get; set; }

        [DataMember]
        public decimal? SubcontractValue { get; set; }
    }    
}
