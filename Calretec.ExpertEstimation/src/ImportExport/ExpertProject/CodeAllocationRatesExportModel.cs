/*
 * Carries one cost code's labour, material, plant and subcontract rates as an entry named Rates;
 * cost schedule items export arrays of these through CodeAllocationsRates.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "Rates")]
    public class CodeAllocationRatesExportModel
    {
        [DataMember]
        public string CostCode { get; set; }

        [DataMember]
        public decimal LabourRate { get; set; }

        [DataMember]
        public decimal MaterialRate { get; set; }

        [DataMember]
        public decimal PlantRate { get; set; }

        [DataMember]
        public decimal SubcontractRate { get; set; }
    }
}
