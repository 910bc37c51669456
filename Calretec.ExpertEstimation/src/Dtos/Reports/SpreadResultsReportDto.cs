/*
 * Carries the result of a spread report: a list of per-item rows, project-wide totals, and an
 * amount per ResourceType for each adjustment stage. The stages are hidden items, overhead, risk
 * and opportunity, pre-margin adjustment, margin and post-margin adjustment. The class is marked
 * for both DataContract and protobuf-net serialization, so every property has a DataMember and a
 * fixed ProtoMember tag. The constructors pass project messages and the tender number to the
 * ReportDto base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
  [DataContract, ProtoContract]
  public class SpreadResultsReportDto : ReportDto
  {
    /// <summary>
    /// The parameterless form gives the base an empty message list and an empty tender number
    /// rather than null.
    /// </summary>
    public SpreadResultsReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }
    public SpreadResultsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }

    [DataMember, ProtoMember(1)]
    public List<SpreadResultReportItemDto> Items { get; set; } = new List<SpreadResultReportItemDto>();

    /// <summary>
    /// The three totals are nullable, so a consumer must treat null separately from zero.
    /// </summary>
    [DataMember, ProtoMember(2)]
    public decimal? EstimatedTotal { get; set; }

    [DataMember, ProtoMember(3)]
    public decimal? SellTotal { get; set; }

    [DataMember, ProtoMember(4)]
    public decimal? EffectiveMarkup { get; set; }

    /// <summary>
    /// Each spread dictionary holds at most one amount per ResourceType, and a type with no key
    /// simply has no entry. The initializers mean a newly constructed instance starts with empty
    /// dictionaries, not null.
    /// </summary>
    [DataMember, ProtoMember(5)]
    public Dictionary<ResourceType, decimal> HiddenItemSpread { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(6)]
    public Dictionary<ResourceType, decimal> OverheadSpread { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(7)]
    public Dictionary<ResourceType, decimal> RiskAndOpportunitySpread { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(8)]
    public Dictionary<ResourceType, decimal> PreMarginAdjustmentSpread { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(9)]
    public Dictionary<ResourceType, decimal> MarginSpread { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(10)]
    public Dictionary<ResourceType, decimal> PostMarginAdjustmentSpread { get; set; } = new Dictionary<ResourceType, decimal>();

    [DataMember, ProtoMember(11)]
    public Dictionary<string, decimal> UnitTotals { get; set; } = new Dictionary<string, decimal>();

    [DataMember, ProtoMember(12)]
    public bool IsEscalationIncludedInSell { get; set; }

    [DataMember, ProtoMember(13)]
    public decimal DirectEscalationTotal { get; set; }

    [DataMember, ProtoMember(14)]
    public Dictionary<Guid, decimal> CarbonFactorTotals { get; set; } = new Dictionary<Guid, decimal>();

    [DataMember, ProtoMember(15)]
    public CarbonFactorDto[] CarbonFactors { get; set; } = Array.Empty<CarbonFactorDto>();
  }
}
