/*
 * Contracts for a project save point: an id, a name, a description, a creation time, a results
 * summary, a raw byte payload and a flag stored next to the payload. The results summary groups
 * four sections: project totals, estimated cost totals with an array of per-resource-type
 * breakdowns, margin totals, and an array of named metric results. Almost every total is a
 * nullable decimal, so a section can export without a figure. A metric result is the exception,
 * because its value is always present.
 */
using Calretec.ExpertEstimation.Enums.Metrics;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ProjectSavePoint")]
    public class ProjectSavePointExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The type is DateTimeOffset, so the offset travels with the value, and nothing here
        /// enforces that it is UTC.
        /// </summary>
        [DataMember]
        public DateTimeOffset UtcCreatedDate { get; set; }

        [DataMember]
        public SavePointValuesExportModel Results { get; set; }

        /// <summary>
        /// These models only carry the bytes and never interpret them.
        /// </summary>
        [DataMember]
        public byte[] Data { get; set; }

        /// <summary>
        /// This flag is exported next to Data and, going by its name, tells whether that payload
        /// also contains save points.
        /// </summary>
        [DataMember]
        public bool DataIncludesSavePoints { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "SavePointValues")]
    public class SavePointValuesExportModel
    {
        /// <summary>
        /// Each of the four sections is a separate nullable reference and is null until assigned.
        /// </summary>
        [DataMember]
        public SavePointProjectResultsExportModel ProjectResults { get; set; }

        [DataMember]
        public ProjectEstimatedCostResultsExportModel CostResults { get; set; }

        [DataMember]
        public ProjectMarginResultsExportModel MarginResults { get; set; }

        [DataMember]
        public SavePointMetricResultsExportModel MetricResults { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "SavePointProjectResults")]
    public class SavePointProjectResultsExportModel
    {
        [DataMember]
        public decimal? ProjectTotal { get; set; }

        [DataMember]
        public decimal? PostadjustmentsTotal { get; set; }

        [DataMember]
        public decimal? ProvisionalSumTotal { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "SavePointMetricResults")]
    public class SavePointMetricResultsExportModel
    {
        /// <summary>
        /// This array is not initialized, so a metric section built in code has null Results until
        /// set.
        /// </summary>
        [DataMember]
        public SavePointMetricResultExportModel[] Results { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "SavePointMetricResult")]
    public class SavePointMetricResultExportModel
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// ResultType is a MetricResultType enum, and it exports its default member if never set.
        /// </summary>
        [DataMember]
        public MetricResultType ResultType { get; set; }

        /// <summary>
        /// Result is a required decimal, unlike the nullable totals elsewhere, so an unset metric
        /// exports 0.
        /// </summary>
        [DataMember]
        public decimal Result { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ProjectEstimatedCostResults")]
    public class ProjectEstimatedCostResultsExportModel
    {
        [DataMember]
        public decimal? DirectTotal { get; set; }

        [DataMember]
        public decimal? OverheadTotal { get; set; }

        [DataMember]
        public decimal? RiskAndOpportunitiesTotal { get; set; }

        [DataMember]
        public decimal? PremarginAdjustmentsTotal { get; set; }

        [DataMember]
        public decimal? TotalCost { get; set; }

        /// <summary>
        /// The project-level totals above sit beside this breakdown, and nothing here checks that
        /// they match its sum.
        /// </summary>
        [DataMember]
        public ResourceTypeEstimatedCostResultsExportModel[] ResourceTypeCostResults { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ResourceTypeEstimatedCostResults")]
    public class ResourceTypeEstimatedCostResultsExportModel
    {
        /// <summary>
        /// Each breakdown entry is tagged with a resource type, and the Enums prefix selects the
        /// enum from the Enums namespace.
        /// </summary>
        [DataMember]
        public Enums.ResourceType Type { get; set; }

        /// <summary>
        /// Direct and overhead totals are each split by whether sell rates are included, which
        /// gives four separate nullable figures.
        /// </summary>
        [DataMember]
        public decimal? DirectTotalWithSellRates { get; set; }

        [DataMember]
        public decimal? DirectTotalWithoutSellRates { get; set; }

        [DataMember]
        public decimal? OverheadTotalWithSellRates { get; set; }

        [DataMember]
        public decimal? OverheadTotalWithoutSellRates { get; set; }

        [DataMember]
        public decimal? RiskAndOpportunitiesTotal { get; set; }

        [DataMember]
        public decimal? PremarginAdjustmentsTotal { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ProjectMarginResults")]
    public class ProjectMarginResultsExportModel
    {
        [DataMember]
        public decimal? MarginTotal { get; set; }

        /// <summary>
        /// Margin coming from resources with sell rates is kept as its own figure beside the
        /// overall MarginTotal.
        /// </summary>
        [DataMember]
        public decimal? MarginTotalFromResourcesWithSellRates { get; set; }
    }
}
