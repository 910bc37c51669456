/*
 * One resource row in the resources reports, with identity, folder, rates, use and value in the
 * project, type, state, supplier, cost estimate lines, per-unit breakdowns, user-defined column
 * values, code allocation and carbon factor usage. Every stored property has a protobuf tag from 1
 * to 27 and a DataMember; IsGroupResource alone is computed from ResourceType and left out of
 * protobuf.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Resources;

[DataContract]
[ProtoContract]
public class ResourceForReportDto
{
    [ProtoMember(1)] [DataMember] public Guid ResourceId { get; set; }

    [ProtoMember(2)] [DataMember] public Guid FolderId { get; set; }

    [ProtoMember(3)] [DataMember] public string? ResourceName { get; set; }

    [ProtoMember(4)] [DataMember] public string? Description { get; set; }

    [ProtoMember(5)] [DataMember] public string? Unit { get; set; }

    [ProtoMember(6)] [DataMember] public decimal? BaseRate { get; set; }

    [ProtoMember(7)] [DataMember] public decimal? CalculatedRate { get; set; }

    [ProtoMember(8)] [DataMember] public decimal? UseInProject { get; set; }

    [ProtoMember(9)] [DataMember] public decimal? ValueInProject { get; set; }

    [ProtoMember(10)] [DataMember] public decimal? ProjectPercentage { get; set; }

    [ProtoMember(11)] [DataMember] public ResourceState State { get; set; }

    [ProtoMember(12)] [DataMember] public string? ResourceCategoryPath { get; set; }

    [ProtoMember(13)] [DataMember] public ResourceType ResourceType { get; set; }

    [ProtoMember(14)] [DataMember] public decimal? SellRate { get; set; }

    [ProtoMember(15)] [DataMember] public DateTimeOffset? RateLastChanged { get; set; }

    [ProtoMember(16)] [DataMember] public decimal? AppliedFactor { get; set; }

    [ProtoMember(17)] [DataMember] public decimal? BaseQuantity { get; set; }

    [ProtoMember(18)] [DataMember] public string? Supplier { get; set; }

    /// <summary>
    /// Not stored: it is recomputed from ResourceType on each read, so it stays right after a
    /// protobuf round trip as long as ResourceType is carried. It takes no tag, which is why tag 19
    /// follows 18.
    /// </summary>
    [ProtoIgnore] [DataMember] public bool IsGroupResource => ResourceType == ResourceType.Group;

    /// <summary>
    /// Totals per resource type, with null allowed as a value.
    /// </summary>
    [ProtoMember(19)]
    [DataMember]
    public Dictionary<ResourceType, decimal?> BaseResourceTypeTotals { get; set; } = new();

    [ProtoMember(20)] [DataMember] public CostEstimateCalculationMode CostEstimateCalulationMode { get; set; }

    [ProtoMember(21)] [DataMember] public List<CostEstimateLineReportDto> CostEstimateLines { get; set; } = new();

    [ProtoMember(22)]
    [DataMember]
    public Dictionary<string, decimal> UnitsPerUnit { get; set; } = new();

    /// <summary>
    /// Maps Guid keys to column names, like the report-level UserDefinedColumns, while
    /// UserDefinedColumnValues below is keyed by string.
    /// </summary>
    [ProtoMember(23)] [DataMember] public Dictionary<Guid, string> UserDefinedColumns { get; set; } = new();

    [ProtoMember(24)] [DataMember] public Dictionary<string, string> UserDefinedColumnValues { get; set; } = new();

    /// <summary>
    /// The initializer leaves this null until assigned; the null-forgiving operator only silences
    /// the nullable warning, so a fresh instance has no value here.
    /// </summary>
    [ProtoMember(25)]
    [DataMember]
    public string CodeAllocation { get; set; } = default!;

    [ProtoMember(26)]
    [DataMember]
    public Dictionary<string, decimal> UnitQuantities { get; set; } = new();

    [ProtoMember(27)]
    [DataMember]
    public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; } = new();
}
