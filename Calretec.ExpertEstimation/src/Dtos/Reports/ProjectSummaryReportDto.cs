/*
 * Report DTO that carries a project summary. It holds the estimated costs, the margin settings and
 * their results, resource types, pre- and post-adjustments, risks and opportunities, and
 * provisional sums. Summation lines, item counts, resource usage and carbon factor totals are each
 * kept separately for direct and overhead costs. It derives from ReportDto, whose constructor
 * receives the project messages and the tender number. Every protobuf number from 1 to 21 is used
 * exactly once across this class's properties, so a new property needs a number above 21.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.ProjectSummary;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract, ProtoContract]
    public class ProjectSummaryReportDto : ReportDto
    {
        [DataMember, ProtoMember(5)]
        public List<ProjectSummaryReportResourceTypeDto> ResourceTypes { get; set; } = new List<ProjectSummaryReportResourceTypeDto>();

        [DataMember, ProtoMember(6)]
        public List<ProjectSummaryReportPostAdjustmentItemDto> PostAdjustments { get; set; } = new List<ProjectSummaryReportPostAdjustmentItemDto>();

        [DataMember, ProtoMember(7)]
        public List<ProjectSummarySummationLineReportDto> DirectSummationLines { get; set; } = new List<ProjectSummarySummationLineReportDto>();

        [DataMember, ProtoMember(8)]
        public List<ProjectSummarySummationLineReportDto> OverheadSummationLines { get; set; } = new List<ProjectSummarySummationLineReportDto>();

        [DataMember, ProtoMember(14)]
        public List<ProjectSummaryReportPreAdjustmentItemDto> PreAdjustments { get; set; } = new List<ProjectSummaryReportPreAdjustmentItemDto>();

        [DataMember, ProtoMember(15)]
        public List<ProjectSummaryReportRiskAndOpportunityItemDto> RiskAndOpportunities { get; set; } = new List<ProjectSummaryReportRiskAndOpportunityItemDto>();

        [DataMember, ProtoMember(16)]
        public List<ProjectSummaryReportProvisionalSumItemDto> ProvisionalSums { get; set; } = new List<ProjectSummaryReportProvisionalSumItemDto>();

        /// <summary>
        /// Keyed by Guid and held apart from the overhead totals below, in the same way the direct
        /// and overhead summation lines are held apart.
        /// </summary>
        [ProtoMember(19), DataMember]
        public Dictionary<Guid, decimal> DirectCarbonFactorTotals { get; set; } = new Dictionary<Guid, decimal>();

        [ProtoMember(20), DataMember]
        public Dictionary<Guid, decimal> OverheadCarbonFactorTotals { get; set; } = new Dictionary<Guid, decimal>();

        /// <summary>
        /// Array.Empty returns a shared zero-length array, so replace this property with a new
        /// array rather than trying to fill it.
        /// </summary>
        [ProtoMember(21), DataMember]
        public CarbonFactorDto[] CarbonFactors { get; set; } = Array.Empty<CarbonFactorDto>();

        /// <summary>
        /// Starts with an empty message list and String.Empty as the tender number.
        /// </summary>
        public ProjectSummaryReportDto()
            : base(new List<ProjectMessageDto>(), String.Empty)
        {
        }

        /// <summary>
        /// Passes both arguments unchanged to the ReportDto constructor.
        /// </summary>
        public ProjectSummaryReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        {
        }

        [DataMember, ProtoMember(1)]
        public CalculateResourceSellRateMode ResourceSellRateMode { get; set; }

        [DataMember, ProtoMember(2)]
        public ProjectEstimatedCostsDto ProjectEstimatedCosts { get; set; }

        [DataMember, ProtoMember(3)]
        public ProjectSummaryReportMarginResultsDto ProjectMarginResults { get; set; }

        [DataMember, ProtoMember(4)]
        public ProjectMarginSettingsDto ProjectMarginSettings { get; set; }

        [DataMember, ProtoMember(9)]
        public decimal ProvisionalSumTotal { get; set; }

        /// <summary>
        /// Each unfinished count is stored next to its total count, and nothing here checks that it
        /// does not exceed that total.
        /// </summary>
        [DataMember, ProtoMember(10)]
        public int DirectCostItemCount { get; set; }

        [DataMember, ProtoMember(11)]
        public int UnfinishedDirectCostItemCount { get; set; }

        [DataMember, ProtoMember(12)]
        public int OverheadCostItemCount { get; set; }

        [DataMember, ProtoMember(13)]
        public int UnfinishedOverheadCostItemCount { get; set; }

        [ProtoMember(17), DataMember]
        public ResourceUsage DirectResourceUsage { get; set; }

        [ProtoMember(18), DataMember]
        public ResourceUsage OverheadResourceUsage { get; set; }
    }
}
