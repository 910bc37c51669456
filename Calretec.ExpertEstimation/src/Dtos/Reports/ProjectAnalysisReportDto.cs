/*
 * Defines the project analysis report and the summary rows it lists. The report holds rows typed
 * as ProjectAnalysisReportSummaryItemDto, together with the units and carbon factors available to
 * them. Each row subclass pins down one kind of row: most take their name from a localized
 * resource label, while the grouping and project root rows take a name from the caller. Every
 * subclass has a parameterless constructor passing an empty name and empty dictionaries, so a row
 * built without arguments has no name and no quantities.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ProjectAnalysisReportDto : ReportDto
    {
        /// <summary>
        /// Rows of different subclasses can sit side by side here, since the list is typed to their
        /// common base.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<ProjectAnalysisReportSummaryItemDto> Results { get; set; } = new List<ProjectAnalysisReportSummaryItemDto>();

        /// <summary>
        /// Lists unit names separately from the rows, which key their unit quantities by string.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<string> AvailableUnits { get; set; } = new List<string>();

        /// <summary>
        /// Carbon factors offered alongside the rows, whose carbon usage is keyed by Guid.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public CarbonFactorDto[] AvailableCarbonFactors { get; set; } = Array.Empty<CarbonFactorDto>();

        /// <summary>
        /// Passes an empty message list and an empty tender number to ReportDto.
        /// </summary>
        public ProjectAnalysisReportDto()
            : base(new List<Projects.ProjectMessageDto>(), string.Empty)
        {

        }

        public ProjectAnalysisReportDto(IEnumerable<Projects.ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class GroupingReportSummaryItemDto : ProjectAnalysisReportSummaryItemDto
    {
        public GroupingReportSummaryItemDto()
            : base(string.Empty, new Dictionary<string, decimal>(), new Dictionary<Guid, decimal>())
        {
        }

        /// <summary>
        /// Only this constructor passes a fourth argument, true, to the base; the parameterless one
        /// above omits it, so the two constructors do not call the base alike. It also takes a
        /// Dictionary, not an IDictionary, for unit quantities.
        /// </summary>
        public GroupingReportSummaryItemDto(string name, Dictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
            : base(name, unitQuantities, carbonFactorUsage, true)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class EstimatedCostsReportSummaryItemDto : ProjectAnalysisReportSummaryItemDto
    {
        public EstimatedCostsReportSummaryItemDto()
            : base(string.Empty, new Dictionary<string, decimal>(), new Dictionary<Guid, decimal>())
        {
        }

        /// <summary>
        /// The name is read from Properties.Resources when the row is built, so it reflects the
        /// resource culture in effect at that moment; unitQuantities is accepted as IDictionary
        /// here, unlike the grouping row.
        /// </summary>
        public EstimatedCostsReportSummaryItemDto(IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
            : base(Properties.Resources.ProjectAnalysisEstimatedCostsLabel, unitQuantities, carbonFactorUsage)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class DirectCostsReportSummaryItemDto : ProjectAnalysisReportSummaryItemDto
    {
        public DirectCostsReportSummaryItemDto()
            : base(string.Empty, new Dictionary<string, decimal>(), new Dictionary<Guid, decimal>())
        {
        }

        /// <summary>
        /// Same pattern as the estimated costs row, with the direct costs label.
        /// </summary>
        public DirectCostsReportSummaryItemDto(IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
            : base(Properties.Resources.ProjectAnalysisDirectCostsLabel, unitQuantities, carbonFactorUsage)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class OverheadCostsReportSummaryItemDto : ProjectAnalysisReportSummaryItemDto
    {
        public OverheadCostsReportSummaryItemDto()
            : base(string.Empty, new Dictionary<string, decimal>(), new Dictionary<Guid, decimal>())
        {
        }

        /// <summary>
        /// Same pattern, with the overhead costs label.
        /// </summary>
        public OverheadCostsReportSummaryItemDto(IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
            : base(Properties.Resources.ProjectAnalysisOverheadCostsLabel, unitQuantities, carbonFactorUsage)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class PreAdjustmentsReportSummaryItemDto : ProjectAnalysisReportSummaryItemDto
    {
        public PreAdjustmentsReportSummaryItemDto()
            : base(string.Empty, new Dictionary<string, decimal>(), new Dictionary<Guid, decimal>())
        {
        }

        /// <summary>
        /// Same pattern, with the pre-adjustments label.
        /// </summary>
        public PreAdjustmentsReportSummaryItemDto(IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
            : base(Properties.Resources.ProjectAnalysisPreadjustmentsLabel, unitQuantities, carbonFactorUsage)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class RiskAndOpportunitiesReportSummaryItemDto : ProjectAnalysisReportSummaryItemDto
    {
        public RiskAndOpportunitiesReportSummaryItemDto()
            : base(string.Empty, new Dictionary<string, decimal>(), new Dictionary<Guid, decimal>())
        {
        }

        /// <summary>
        /// Same pattern, with the risk and opportunities label.
        /// </summary>
        public RiskAndOpportunitiesReportSummaryItemDto(IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
            : base(Properties.Resources.ProjectAnalysisRiskAndOpportunitiesCostsLabel, unitQuantities, carbonFactorUsage)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class MarginReportSummaryItemDto : ProjectAnalysisReportSummaryItemDto
    {
        public MarginReportSummaryItemDto()
            : base(string.Empty, new Dictionary<string, decimal>(), new Dictionary<Guid, decimal>())
        {
        }

        /// <summary>
        /// Same pattern, with the margin label.
        /// </summary>
        public MarginReportSummaryItemDto(IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
            : base(Properties.Resources.ProjectAnalysisMarginLabel, unitQuantities, carbonFactorUsage)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class ProjectRootReportSummaryItemDto : ProjectAnalysisReportSummaryItemDto
    {
        public ProjectRootReportSummaryItemDto()
            : base(string.Empty, new Dictionary<string, decimal>(), new Dictionary<Guid, decimal>())
        {
        }

        /// <summary>
        /// Like the grouping row it takes its name from the caller, but it calls the three-argument
        /// base constructor and accepts IDictionary for unit quantities.
        /// </summary>
        public ProjectRootReportSummaryItemDto(string name, IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
            : base(name, unitQuantities, carbonFactorUsage)
        {
        }
    }
}
