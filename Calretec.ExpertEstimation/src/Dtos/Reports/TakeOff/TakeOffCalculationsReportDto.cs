/*
 * Shapes a take-off calculations report. TakeOffCalculationsReportDto holds take-off sets keyed by
 * Guid and a list of TakeOffCalculationReportDto. Each calculation names its set in plain strings
 * and owns a list of calculation lines and a list of attributes. A line stores its comment,
 * formula and define text, a per-Guid map of optional attribute values, an optional total and its
 * formatting. All four classes are DataContract and protobuf-net types with fixed ProtoMember
 * tags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.TakeOff
{
  [DataContract, ProtoContract]
  public class TakeOffCalculationsReportDto : ReportDto
  {
    public TakeOffCalculationsReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }
    public TakeOffCalculationsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }

    [DataMember, ProtoMember(1)]
    public Dictionary<Guid, TakeOffSetDto> TakeOffSetsById { get; set; } = new Dictionary<Guid, TakeOffSetDto>();

    [DataMember, ProtoMember(2)]
    public List<TakeOffCalculationReportDto> TakeOffCalculations { get; set; } = new List<TakeOffCalculationReportDto>();
  }

  [DataContract, ProtoContract]
  public class TakeOffCalculationReportDto
  {
    [DataMember, ProtoMember(1)]
    public string TakeOffSetName { get; set; }

    [DataMember, ProtoMember(2)]
    public string TakeOffSetDescription { get; set; }

    [DataMember, ProtoMember(3)]
    public string TakeOffSetReferenceName { get; set; }

    /// <summary>
    /// List order is kept by both serializers, and each line also carries its own LineNumber.
    /// </summary>
    [DataMember, ProtoMember(4)]
    public List<TakeOffCalculationLineReportDto> CalculationLines { get; set; } = new List<TakeOffCalculationLineReportDto>();

    [DataMember, ProtoMember(5)]
    public List<TakeOffAttributeReportDto> Attributes { get; set; } = new List<TakeOffAttributeReportDto>();
  }

  [DataContract, ProtoContract]
  public class TakeOffCalculationLineReportDto
  {
    [DataMember, ProtoMember(1)]
    public int LineNumber { get; set; }

    [DataMember, ProtoMember(2)]
    public string Comment { get; set; }

    [DataMember, ProtoMember(3)]
    public string Formula { get; set; }

    [DataMember, ProtoMember(4)]
    public string Define { get; set; }

    /// <summary>
    /// Values are nullable per key, so a key that is present may still hold no value. The Guid keys
    /// are the same type as TakeOffAttributeReportDto.Id.
    /// </summary>
    [DataMember, ProtoMember(5)]
    public Dictionary<Guid, decimal?> AttributeValues { get; set; } = new Dictionary<Guid, decimal?>();

    /// <summary>
    /// Total is stored as given; this type does not recalculate it from Formula or AttributeValues.
    /// </summary>
    [DataMember, ProtoMember(6)]
    public decimal? Total { get; set; }

    [DataMember, ProtoMember(7)]
    public bool IsBold { get; set; }

    [DataMember, ProtoMember(8)]
    public bool IsItalics { get; set; }

    [DataMember, ProtoMember(9)]
    public bool IsUnderlined { get; set; }

    [DataMember, ProtoMember(10)]
    public SerializableColor Highlight { get; set; }
  }

  [DataContract, ProtoContract]
  public class TakeOffAttributeReportDto
  {
    [DataMember, ProtoMember(1)]
    public Guid Id { get; set; }

    [DataMember, ProtoMember(2)]
    public string Name { get; set; }

    [DataMember, ProtoMember(3)]
    public string Description { get; set; }
  }
}
