/*
 * Describes one cash-flow entry: a date held as text, labour, material, plant and subcontract
 * totals, the resources used, and income.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "Item")]
    public class CashFlowExportModel
    {
        /// <summary>
        /// Stored as a string, so the serializer does no date parsing or time-zone conversion here.
        /// </summary>
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public decimal LabourTotal { get; set; }

        [DataMember]
        public decimal MaterialTotal { get; set; }

        [DataMember]
        public decimal PlantTotal { get; set; }

        [DataMember]
        public decimal SubcontractTotal { get; set; }

        [DataMember]
        public ResourceUsageExportModel[] ResourceUsage { get; set; }

        [DataMember]
        public decimal Income { get; set; }
    }
}
