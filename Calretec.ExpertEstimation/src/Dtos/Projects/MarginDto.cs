/*
 * Groups a project's margin configuration: ordered margin entries, a provisional-sums percentage,
 * a fixed margin, pre- and post-margin adjustment lines, risk entries and several per-type or
 * per-schedule margin setting lists. It is a pure data carrier for protobuf-net and
 * DataContractSerializer, and each collection starts empty rather than null.
 */
using Calretec.ExpertEstimation.Dtos.Resources;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{

  [ProtoContract]
  [DataContract]
  public sealed class MarginDto
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid Id{ get; set; }

    [ProtoMember(2)]
    [DataMember]
    public int VersionHash { get; set; }

    /// <summary>
    /// OverwriteList makes protobuf-net replace the initial empty collection instead of appending
    /// to it, so deserializing into a reused instance does not duplicate entries; the same holds
    /// for each list below.
    /// </summary>
    [ProtoMember(3, OverwriteList = true)]
    [DataMember]
    public ProjectMarginDto[] Margins { get; set; } = Array.Empty<ProjectMarginDto>();

    [ProtoMember(4)]
    [DataMember]
    public decimal ProvisionalSumsMarginPercentage { get; set; }

    [ProtoMember(5)]
    [DataMember]
    public decimal FixedMargin { get; set; }

    [ProtoMember(6, OverwriteList = true)]
    [DataMember]
    public List<PostmarginAdjustmentDto> PostmarginAdjustments { get; set; } = new();

    [ProtoMember(7, OverwriteList = true)]
    [DataMember]
    public List<RiskAndOpportunityDto> RiskAndOpportunities { get; set; } = new();

    [ProtoMember(8, OverwriteList = true)]
    [DataMember]
    public List<PremarginAdjustmentDto> PremarginAdjustments { get; set; } = new();

    [ProtoMember(9, OverwriteList = true)]
    [DataMember]
    public List<ResourceTypeMarginSettingsDto> ResourceTypeMarginSettings { get; set; } = new();

    [ProtoMember(10, OverwriteList = true)]
    [DataMember]
    public List<FolderDto> ResourceCategoryMargins { get; set; } = new();

    [ProtoMember(11, OverwriteList = true)]
    [DataMember]
    public List<MarginSettingDto> AdditionDirectMargins { get; set; } = new();
    
    [ProtoMember(12, OverwriteList = true)]
    [DataMember]
    public List<MarginSettingDto> AdditionOverheadMargins { get; set; } = new();
  }
}
