/*
 * Exports one cost code with its description, labour, material, plant and subcontract values, a
 * quantity with its unit, the resources it uses and a lookup value.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "CostCode")]
    public class CostCodeExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal LabourValue { get; set; }

        [DataMember]
        public decimal MaterialValue { get; set; }

        [DataMember]
        public decimal PlantValue { get; set; }

        [DataMember]
        public decimal SubcontractValue { get; set; }

        [DataMember]
        public string Unit { get; set; }
        
        [DataMember]
        public decimal Quantity { get; set; }
        
        /// <summary>
        /// Each entry names a resource and a quantity; a null array and an empty array serialize
        /// differently, so readers should handle both.
        /// </summary>
        [DataMember]
        public ResourceUsageExportModel[] ResourceUsage { get; set; }

        [DataMember]
        public string LookupValue { get; set; }
    }
}
