/*
 * Holds the quotation comparison details report: the ReportDto base values, a lookup of comparison
 * names by id, and one entry per comparison. Each entry lists its quoters' rank, selection, notes,
 * totals and status. Unlike the constructor-only DTOs nearby, these classes have public setters
 * and parameterless constructors, so they can be filled in after construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;

[DataContract]
[ProtoContract]
public class QuotationComparisonsDetailsReportDto : ReportDto
{
    /// <summary>
    /// Passes an empty message collection and an empty tender number to ReportDto, so an instance
    /// made for deserialization or later filling gets empty base values instead of nulls.
    /// </summary>
    public QuotationComparisonsDetailsReportDto()
        : base([], string.Empty)
    {
    }

    public QuotationComparisonsDetailsReportDto(
        IEnumerable<ProjectMessageDto> projectMessages,
        string projectTenderNumber)
        : base(projectMessages, projectTenderNumber)
    {
    }

    /// <summary>
    /// Keys are comparison Guids. The entries in Comparisons carry names but no ids.
    /// </summary>
    [DataMember]
    [ProtoMember(1)]
    public Dictionary<Guid, string> ComparisonNamesById { get; set; } = [];

    [DataMember]
    [ProtoMember(2)]
    public List<QuotationComparisonDetailsReportDto> Comparisons { get; set; } = [];
}

[DataContract]
[ProtoContract]
public class QuotationComparisonDetailsReportDto
{
    [DataMember]
    [ProtoMember(1)]
    public string ComparisonName { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public string ComparisonDescription { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public List<QuotationComparisonDetailQuoterReportDto> Quoters { get; set; } = [];
}

/// <summary>
/// Flat, mutable per-quoter summary with the same summary fields as
/// IndependentCostEstimateQuoterDto but without its id, estimate lines or resources.
/// </summary>
[DataContract]
[ProtoContract]
public class QuotationComparisonDetailQuoterReportDto
{
    [DataMember]
    [ProtoMember(1)]
    public bool IsSelected { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public int Rank { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public string QuoterName { get; set; }

    [DataMember]
    [ProtoMember(4)]
    public string Notes { get; set; }

    [DataMember]
    [ProtoMember(5)]
    public decimal CalculatedTotal { get; set; }

    [DataMember]
    [ProtoMember(6)]
    public decimal IndependentCostEstimateTotal { get; set; }

    [DataMember]
    [ProtoMember(7)]
    public decimal QuoteTotal { get; set; }

    [DataMember]
    [ProtoMember(8)]
    public decimal PercentDifference { get; set; }

    [DataMember]
    [ProtoMember(9)]
    public string Status { get; set; }
}
