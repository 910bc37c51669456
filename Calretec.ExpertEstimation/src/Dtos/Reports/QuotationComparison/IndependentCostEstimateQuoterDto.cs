/*
 * Immutable report row for one quoter in a quotation comparison. It pairs the quoter's rank,
 * selection, notes and status with its calculated, quoted and independent cost estimate totals and
 * a percent difference, along with the estimate lines and resources behind them. The public
 * constructor stores its arguments with no checks or arithmetic, so every figure arrives already
 * computed. Serializers rebuild instances through the private parameterless constructor and the
 * private setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;

[DataContract]
[ProtoContract]
public class IndependentCostEstimateQuoterDto
{
    /// <summary>
    /// protobuf-net creates the object through this constructor, so the collection initializers run
    /// and an absent repeated field leaves an empty collection rather than null.
    /// </summary>
    private IndependentCostEstimateQuoterDto()
    {
    }

    /// <summary>
    /// Arguments are stored as passed, so a null array or list overrides the empty default and
    /// readers of such an instance must allow for null collections.
    /// </summary>
    public IndependentCostEstimateQuoterDto(
        Guid id,
        string quoterName,
        int rank,
        string notes,
        bool isSelected,
        decimal calculatedTotal,
        decimal independentCostEstimateTotal,
        decimal quoteTotal,
        decimal percentDifference,
        string status,
        CostEstimateCalculationMode costEstimateCalculationMode,
        CostEstimateLineReportDto[] independentCostEstimateLines,
        ResourceUsageDto resourceUsage,
        List<QuotationComparisonQuoterResourceReportDto> resourceList)
    {
        Id = id;
        IsSelected = isSelected;
        Rank = rank;
        QuoterName = quoterName;
        Notes = notes;
        CalculatedTotal = calculatedTotal;
        IndependentCostEstimateTotal = independentCostEstimateTotal;
        QuoteTotal = quoteTotal;
        PercentDifference = percentDifference;
        Status = status;
        CostEstimateCalculationMode = costEstimateCalculationMode;
        IndependentCostEstimateLines = independentCostEstimateLines;
        ResourceUsage = resourceUsage;
        ResourceList = resourceList;
    }

    [DataMember]
    [ProtoMember(1)]
    public Guid Id { get; private set; }

    [DataMember]
    [ProtoMember(2)]
    public bool IsSelected { get; private set; }

    [DataMember]
    [ProtoMember(3)]
    public int Rank { get; private set; }

    [DataMember]
    [ProtoMember(4)]
    public string QuoterName { get; private set; }

    [DataMember]
    [ProtoMember(5)]
    public string Notes { get; private set; }

    [DataMember]
    [ProtoMember(6)]
    public decimal CalculatedTotal { get; private set; }

    [DataMember]
    [ProtoMember(7)]
    public decimal IndependentCostEstimateTotal { get; private set; }

    [DataMember]
    [ProtoMember(8)]
    public decimal QuoteTotal { get; private set; }

    [DataMember]
    [ProtoMember(9)]
    public decimal PercentDifference { get; private set; }

    [DataMember]
    [ProtoMember(10)]
    public string Status { get; private set; }

    [DataMember]
    [ProtoMember(11)]
    public CostEstimateCalculationMode CostEstimateCalculationMode { get; private set; }

    [DataMember]
    [ProtoMember(12)]
    public CostEstimateLineReportDto[] IndependentCostEstimateLines { get; private set; } = [];

    [DataMember]
    [ProtoMember(13)]
    public ResourceUsageDto ResourceUsage { get; private set; }

    [DataMember]
    [ProtoMember(14)]
    public List<QuotationComparisonQuoterResourceReportDto> ResourceList { get; private set; } = [];
}
