/*
 * Describes a submission schedule report. SubmissionScheduleReportDto holds project-level sell
 * totals, tax settings and lookups, while each SubmissionScheduleItemReportDto in Items is one
 * schedule row with its own quantities, rates, formatting flags and per-column values. Both
 * classes serialize through DataContract and protobuf-net. The ProtoMember numbers are wire tags,
 * so moving a number to another property breaks payloads written earlier. Dictionaries and arrays
 * start empty, so a freshly built object can be filled by adding entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
  [DataContract, ProtoContract]
  public class SubmissionScheduleItemReportDto
  {
    [DataMember, ProtoMember(1)]
    public Guid Id { get; set; }

    [DataMember, ProtoMember(2)]
    public int LineNumber { get; set; }

    [DataMember, ProtoMember(3)]
    public string ItemNumber { get; set; }

    [DataMember, ProtoMember(4)]
    public string Description { get; set; }

    [DataMember, ProtoMember(5)]
    public string Unit { get; set; }

    /// <summary>
    /// Quantity and the sell figures are nullable; null marks an absent value, which is not the
    /// same as zero.
    /// </summary>
    [DataMember, ProtoMember(6)]
    public decimal? Quantity { get; set; }

    [DataMember, ProtoMember(7)]
    public CostScheduleItemType ItemType { get; set; }

    [DataMember, ProtoMember(8)]
    public CostScheduleItemMode Mode { get; set; }

    [DataMember, ProtoMember(9)]
    public decimal? SellRate { get; set; }

    [DataMember, ProtoMember(10)]
    public decimal? SellTotal { get; set; }

    /// <summary>
    /// Tax-inclusive figures are stored, not computed here, so they agree with SalesTaxRate on the
    /// parent report only as far as the producer makes them.
    /// </summary>
    [DataMember, ProtoMember(11)]
    public decimal? SellRateIncludingTax { get; set; }

    [DataMember, ProtoMember(12)]
    public decimal? SellTotalIncludingTax { get; set; }

    [DataMember, ProtoMember(13)]
    public bool IsSummation { get; set; }

    [DataMember, ProtoMember(14)]
    public bool IsTextOnly { get; set; }

    [DataMember, ProtoMember(15)]
    public string ZeroSellText { get; set; }

    /// <summary>
    /// Per-row amounts split by ResourceType. The report class carries dictionaries with the same
    /// names and types.
    /// </summary>
    [DataMember, ProtoMember(16)]
    public Dictionary<ResourceType, decimal> ResourceTypeSellTotals { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(17)]
    public Dictionary<ResourceType, decimal> ResourceTypeSellTotalsIncludingTax { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(18)]
    public Dictionary<string, decimal> UnitQuantities { get; set; } = new Dictionary<string, decimal>();

    /// <summary>
    /// Keyed by Guid, the same key type as the report's UserDefinedColumns map, which pairs each
    /// Guid with a string.
    /// </summary>
    [DataMember, ProtoMember(19)]
    public Dictionary<Guid, string> UserDefinedColumnValues { get; set; } = new Dictionary<Guid, string>();

    [DataMember, ProtoMember(20)]
    public bool IsExcluded { get; set; }

    [DataMember, ProtoMember(21)]
    public bool IsBold { get; set; }

    [DataMember, ProtoMember(22)]
    public bool HasPreceedingPageBreak { get; set; }

    [DataMember, ProtoMember(23)]
    public bool IsItalics { get; set; }

    [DataMember, ProtoMember(24)]
    public bool IsUnderlined { get; set; }

    /// <summary>
    /// Highlight, like the bold, italic, underline and page-break flags, is formatting carried with
    /// the data rather than applied here.
    /// </summary>
    [DataMember, ProtoMember(25)]
    public SerializableColor Highlight { get; set; }

    [DataMember, ProtoMember(26)]
    public decimal? CvPercentage { get; set; }

    [DataMember, ProtoMember(27)]
    public Dictionary<Guid, decimal> CarbonFactorTotals { get; set; } = new Dictionary<Guid, decimal>();
  }

  [DataContract, ProtoContract]
  public class SubmissionScheduleReportDto : ReportDto
  {
    public SubmissionScheduleReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }
    public SubmissionScheduleReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }

    [DataMember, ProtoMember(1)]
    public List<SubmissionScheduleItemReportDto> Items { get; set; } = new List<SubmissionScheduleItemReportDto>();

    /// <summary>
    /// DirectTotal is the only non-nullable money total on the report. It reads as zero when never
    /// assigned, while the sell and tax totals read as null.
    /// </summary>
    [DataMember, ProtoMember(2)]
    public decimal DirectTotal { get; set; }

    [DataMember, ProtoMember(3)]
    public decimal? SellRate { get; set; }

    [DataMember, ProtoMember(4)]
    public decimal? SellTotal { get; set; }

    [DataMember, ProtoMember(5)]
    public decimal? SellTotalIncludingTax { get; set; }

    [DataMember, ProtoMember(6)]
    public decimal? TaxAmount { get; set; }

    [DataMember, ProtoMember(7)]
    public string TermsAndConditions { get; set; }

    [DataMember, ProtoMember(8)]
    public string SalesTaxName { get; set; }

    /// <summary>
    /// SalesTaxRate is a plain decimal, so an unset rate reads as zero.
    /// </summary>
    [DataMember, ProtoMember(9)]
    public decimal SalesTaxRate { get; set; }

    [DataMember, ProtoMember(10)]
    public Dictionary<ResourceType, decimal> ResourceTypeSellTotals { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(11)]
    public Dictionary<ResourceType, decimal> ResourceTypeSellTotalsIncludingTax { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(12)]
    public Dictionary<string, decimal> UnitTotals { get; set; } = new Dictionary<string, decimal>();

    [DataMember, ProtoMember(13)]
    public Dictionary<Guid, string> UserDefinedColumns { get; set; } = new Dictionary<Guid, string>();

    [DataMember, ProtoMember(14)]
    public CarbonFactorDto[] CarbonFactors { get; set; } = Array.Empty<CarbonFactorDto>();

    [DataMember, ProtoMember(15)]
    public Dictionary<Guid, decimal> CarbonFactorTotals { get; set; } = new Dictionary<Guid, decimal>();
  }
}
