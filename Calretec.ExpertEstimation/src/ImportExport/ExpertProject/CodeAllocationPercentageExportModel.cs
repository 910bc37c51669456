/*
 * Pairs a cost code with a decimal percentage as one allocation entry, written under the contract
 * name Allocation.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "Allocation")]
    public class CodeAllocationPercentageExportModel
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public decimal Percentage { get; set; }
    }
}
