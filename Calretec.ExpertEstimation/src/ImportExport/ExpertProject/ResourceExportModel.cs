/*
 * Defines the resource entry of the project export, plus a smaller usage entry that names a
 * resource and a quantity. The full entry carries a type, buy rates per cost category, an optional
 * sell rate, a unit, a supplier, sort keys and a cost code. It also carries direct and overhead
 * usage, an optional base quantity, a group level and an optional nested cost estimate.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "Resource")]
    public class ResourceExportModel
    {
        [DataMember]
        public string ResourceName { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// An enum is written by member name by default, so renaming a member changes the exported
        /// text.
        /// </summary>
        [DataMember]
        public ResourceType Type { get; set; }

        [DataMember]
        public decimal BuyLabourRate { get; set; }

        [DataMember]
        public decimal BuyMaterialRate { get; set; }

        [DataMember]
        public decimal BuyPlantRate { get; set; }

        [DataMember]
        public decimal BuySubcontractRate { get; set; }

        [DataMember]
        public decimal? SellRate { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public string Supplier { get; set; }

        /// <summary>
        /// Kept as a string, so the export holds whatever date text the producer supplies.
        /// </summary>
        [DataMember]
        public string RateLastChanged { get; set; }

        [DataMember]
        public string MajorSort { get; set; }

        [DataMember]
        public string MinorSort { get; set; }

        [DataMember]
        public string CostCode { get; set; }

        [DataMember]
        public decimal DirectCostResourceUsage { get; set; }

        [DataMember]
        public decimal OverheadCostResourceUsage { get; set; }

        [DataMember]
        public decimal? BaseQuantity { get; set; }

        [DataMember]
        public int GroupResourceLevel { get; set; }

        [DataMember]
        public CostEstimateExportModel CostEstimate { get; set; }
    }

    [DataContract(Name = "Resource")]
    public class ResourceUsageExportModel
    {
        [DataMember]
        public string ResourceName { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }
    }
}
