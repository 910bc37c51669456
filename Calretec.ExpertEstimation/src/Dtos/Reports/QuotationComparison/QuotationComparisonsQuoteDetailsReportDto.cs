/*
 * Shapes the quote details report as a tree: the report holds comparisons, each comparison holds
 * ranked quoters, and each quoter holds the resources it quoted, with rates, totals and
 * independent cost estimate figures. AvailableQuoters is a flat index that pairs each quoter id
 * with its comparison id and both names. QuoterSummaryDto is also used by the independent cost
 * estimate report. QuotationComparisonQuoterResourceReportDto, a resource row whose members are
 * all nullable, is the element type of IndependentCostEstimateQuoterDto.ResourceList. Every
 * constructor only copies its arguments, so all figures come in already computed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;

[DataContract]
[ProtoContract]
public class QuotationComparisonsQuoteDetailsReportDto : ReportDto
{
    /// <summary>
    /// Although private, this constructor passes empty base values to ReportDto, like the public
    /// details report constructor does. It is the path a serializer uses to create the object.
    /// </summary>
    private QuotationComparisonsQuoteDetailsReportDto()
        : base([], string.Empty)
    {
    }

    /// <summary>
    /// The lists are kept by reference, not copied, so later changes the caller makes to them show
    /// up in this report.
    /// </summary>
    public QuotationComparisonsQuoteDetailsReportDto(
        IEnumerable<ProjectMessageDto> projectMessages,
        string projectTenderNumber,
        List<QuotationComparisonQuoteDetailsReportDto> comparisons,
        List<QuoterSummaryDto> availableQuoters)
        : base(projectMessages, projectTenderNumber)
    {
        Comparisons = comparisons;
        AvailableQuoters = availableQuoters;
    }

    /// <summary>
    /// Because the setter is public, the list can be replaced, or set to null, after construction.
    /// </summary>
    [DataMember]
    [ProtoMember(1)]
    public List<QuotationComparisonQuoteDetailsReportDto> Comparisons { get; set; } = [];

    [DataMember]
    [ProtoMember(2)]
    public List<QuoterSummaryDto> AvailableQuoters { get; set; } = [];
}

/// <summary>
/// Links a quoter to its comparison by both ids and both names, so a consumer can list or pick
/// quoters without walking the Comparisons tree.
/// </summary>
[DataContract]
[ProtoContract]
public class QuoterSummaryDto
{
    /// <summary>
    /// The members are declared before the constructors, but the wire format depends only on the
    /// ProtoMember numbers, not on the order of declaration.
    /// </summary>
    [DataMember]
    [ProtoMember(1)]
    public Guid QuoterId { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public Guid QuotationComparisonId { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public string QuoterName { get; set; }

    [DataMember]
    [ProtoMember(4)]
    public string QuotationComparisonName { get; set; }

    private QuoterSummaryDto()
    {
    }

    public QuoterSummaryDto(
        Guid quoterId,
        Guid quotationComparisonId,
        string quoterName,
        string quotationComparisonName)
    {
        QuoterId = quoterId;
        QuotationComparisonId = quotationComparisonId;
        QuoterName = quoterName;
        QuotationComparisonName = quotationComparisonName;
    }
}

[DataContract]
[ProtoContract]
public class QuotationComparisonQuoteDetailsReportDto
{
    private QuotationComparisonQuoteDetailsReportDto()
    {
    }

    public QuotationComparisonQuoteDetailsReportDto(
        Guid id,
        string name,
        string description,
        List<QuotationComparisonQuoterDetailsReportDto> quoters)
    {
        Id = id;
        Name = name;
        Description = description;
        Quoters = quoters;
    }

    [DataMember]
    [ProtoMember(1)]
    public Guid Id { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public string Name { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public string Description { get; set; }

    [DataMember]
    [ProtoMember(4)]
    public List<QuotationComparisonQuoterDetailsReportDto> Quoters { get; set; } = [];
}

[DataContract]
[ProtoContract]
public class QuotationComparisonQuoterDetailsReportDto
{
    private QuotationComparisonQuoterDetailsReportDto()
    {
    }

    /// <summary>
    /// Rank is stored as given, and nothing here sorts the quoter lists by it.
    /// </summary>
    public QuotationComparisonQuoterDetailsReportDto(
        Guid id,
        string name,
        string description,
        int rank,
        List<QuotationComparisonResourceDetailsReportDto> quotedResources)
    {
        Id = id;
        Name = name;
        Description = description;
        Rank = rank;
        QuotedResources = quotedResources;
    }

    [DataMember]
    [ProtoMember(1)]
    public Guid Id { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public string Name { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public string Description { get; set; }

    [DataMember]
    [ProtoMember(4)]
    public int Rank { get; set; }

    [DataMember]
    [ProtoMember(5)]
    public List<QuotationComparisonResourceDetailsReportDto> QuotedResources { get; set; } = [];
}

/// <summary>
/// One quoted resource line. Every figure, including the independent cost estimate percentage and
/// value and the rate and total that include it, is computed by the caller. The constructor does no
/// arithmetic and checks no consistency between these figures.
/// </summary>
[DataContract]
[ProtoContract]
public class QuotationComparisonResourceDetailsReportDto
{
    private QuotationComparisonResourceDetailsReportDto()
    {
    }

    public QuotationComparisonResourceDetailsReportDto(
        string name,
        string description,
        string unit,
        decimal factoredQuantity,
        decimal rate,
        string currency,
        string rateSource,
        decimal calculatedRate,
        decimal calculatedTotal,
        decimal percentageOfIndependentCostEstimate,
        decimal independentCostEstimateValue,
        decimal totalIncludingIndependentCostEstimate,
        decimal calculatedRateIncludingIndependentCostEstimate)
    {
        Name = name;
        Description = description;
        Unit = unit;
        FactoredQuantity = factoredQuantity;
        Rate = rate;
        this.Currency = currency;
        RateSource = rateSource;
        CalculatedRate = calculatedRate;
        CalculatedTotal = calculatedTotal;
        PercentageOfIndependentCostEstimate = percentageOfIndependentCostEstimate;
        IndependentCostEstimateValue = independentCostEstimateValue;
        TotalIncludingIndependentCostEstimate = totalIncludingIndependentCostEstimate;
        CalculatedRateIncludingIndependentCostEstimate = calculatedRateIncludingIndependentCostEstimate;
    }

    [DataMember]
    [ProtoMember(1)]
    public string Name { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public string Description { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public string Unit { get; set; }

    [DataMember]
    [ProtoMember(4)]
    public decimal FactoredQuantity { get; set; }

    [DataMember]
    [ProtoMember(5)]
    public decimal Rate { get; set; }

    [DataMember]
    [ProtoMember(6)]
    public string Currency { get; set; }

    [DataMember]
    [ProtoMember(7)]
    public string RateSource { get; set; }

    [DataMember]
    [ProtoMember(8)]
    public decimal CalculatedRate { get; set; }

    [DataMember]
    [ProtoMember(9)]
    public decimal CalculatedTotal { get; set; }

    [DataMember]
    [ProtoMember(10)]
    public decimal PercentageOfIndependentCostEstimate { get; set; }

    [DataMember]
    [ProtoMember(11)]
    public decimal IndependentCostEstimateValue { get; set; }

    [DataMember]
    [ProtoMember(12)]
    public decimal TotalIncludingIndependentCostEstimate { get; set; }

    [DataMember]
    [ProtoMember(13)]
    public decimal CalculatedRateIncludingIndependentCostEstimate { get; set; }
}

/// <summary>
/// Resource row used by IndependentCostEstimateQuoterDto.ResourceList. It has no constructor and
/// every member is nullable, so any value may be absent, and protobuf-net writes nothing for a
/// member that is null.
/// </summary>
[DataContract]
[ProtoContract]
public class QuotationComparisonQuoterResourceReportDto
{
    [DataMember]
    [ProtoMember(1)]
    public string? ResourceType { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public string? Name { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public string? Unit { get; set; }

    /// <summary>
    /// Null here means no quantity was supplied, which is different from a quantity of zero.
    /// </summary>
    [DataMember]
    [ProtoMember(4)]
    public decimal? Quantity { get; set; }

    [DataMember]
    [ProtoMember(5)]
    public decimal? Rate { get; set; }

    [DataMember]
    [ProtoMember(6)]
    public decimal? Total { get; set; }
}
