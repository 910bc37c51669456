/*
 * Top-level independent cost estimate comparison report. It extends ReportDto with the
 * comparisons, a flat list of the quoters available across them, and the resources the report
 * refers to. Nothing can change it after construction.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;

// ReSharper disable ParameterHidesMember

namespace Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;

[DataContract]
[ProtoContract]
public class QuotationComparisonsIndependentCostEstimateReportDto : ReportDto
{
    /// <summary>
    /// Having no explicit base call, this constructor runs ReportDto's parameterless constructor.
    /// Serializers create the object through it.
    /// </summary>
    private QuotationComparisonsIndependentCostEstimateReportDto()
    {
    }

    /// <summary>
    /// The three arrays are stored as passed, so null arguments replace the empty defaults.
    /// </summary>
    public QuotationComparisonsIndependentCostEstimateReportDto(
        IEnumerable<ProjectMessageDto> projectMessages,
        string projectTenderNumber,
        QuotationComparisonIndependentCostEstimateItemReportDto[] comparisons,
        QuoterSummaryDto[] availableQuoters,
        ResourceForReportDto[] resources)
        : base(projectMessages, projectTenderNumber)
    {
        Comparisons = comparisons;
        AvailableQuoters = availableQuoters;
        Resources = resources;
    }

    [DataMember]
    [ProtoMember(1)]
    public QuotationComparisonIndependentCostEstimateItemReportDto[] Comparisons { get; private set; } = [];

    [DataMember]
    [ProtoMember(2)]
    public QuoterSummaryDto[] AvailableQuoters { get; private set; } = [];

    [DataMember]
    [ProtoMember(3)]
    public ResourceForReportDto[] Resources { get; private set; } = [];
}
