// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Surrogates;

using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

/// <summary>
/// This is the protobuf-net surrogate for OverheadCostScheduleCalculationResults. It holds the
/// project id, the totals, nested usage surrogates, a last-calculated time, the shard type map, a
/// version and per-Guid carbon factor totals.
/// </summary>
[ProtoContract]
public class OverheadCostScheduleCalculationResultsSurrogate
{
    [ProtoMember(1)]
    public Guid ProjectId { get; }

    [ProtoMember(2)]
    public decimal? Total { get; }

    [ProtoMember(3)]
    public ResourceUsageSurrogate ResourceUsage { get; }

    [ProtoMember(4)]
    public MatrixItemUsageSurrogate MatrixItemUsage { get; }

    /// <summary>
    /// LastCalculated travels as NullableDateTimeOffsetSurrogate and is converted implicitly from
    /// and to the entity's value in the operators below.
    /// </summary>
    [ProtoMember(5)]
    public NullableDateTimeOffsetSurrogate LastCalculated { get; }

    [ProtoMember(6)]
    public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

    [ProtoMember(7)]
    public int Version { get; }

    [ProtoMember(8)]
    public decimal? AnticipatedTotal { get; }

    /// <summary>
    /// If field 8 is absent from the input, AnticipatedTotal stays null. If field 9 is absent,
    /// CarbonFactorTotals keeps the empty dictionary from this initializer.
    /// </summary>
    [ProtoMember(9)]
    public Dictionary<Guid, decimal> CarbonFactorTotals { get; } = new();

    /// <summary>
    /// This also gives ShardTypesById an empty map. CarbonFactorTotals is already set by its
    /// initializer.
    /// </summary>
    public OverheadCostScheduleCalculationResultsSurrogate() => this.ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();

    /// <summary>
    /// The parameter order does not follow the field numbers: carbonFactorTotals comes fifth,
    /// before lastCalculated, and anticipatedTotal comes last.
    /// </summary>
    public OverheadCostScheduleCalculationResultsSurrogate(Guid projectId, decimal? total, ResourceUsageSurrogate resourceUsage,
        MatrixItemUsageSurrogate matrixItemUsage, Dictionary<Guid, decimal> carbonFactorTotals, NullableDateTimeOffsetSurrogate lastCalculated,
        Dictionary<Guid, SerializableTypeSurrogate> shardTypesById,
        int version, decimal? anticipatedTotal)
    {
        this.ProjectId = projectId;
        this.Total = total;
        this.ResourceUsage = resourceUsage;
        this.MatrixItemUsage = matrixItemUsage;
        this.CarbonFactorTotals = carbonFactorTotals;
        this.LastCalculated = lastCalculated;
        this.ShardTypesById = shardTypesById;
        this.Version = version;
        this.AnticipatedTotal = anticipatedTotal;
    }

    /// <summary>
    /// The entity's Id becomes ProjectId, and CarbonFactorTotals is cast to Dictionary&lt;Guid,
    /// decimal&gt;. ShardTypesById is rebuilt entry by entry through SerializableTypeSurrogate, and
    /// the usage values and LastCalculated go through their surrogates' implicit conversions.
    /// </summary>
    public static implicit operator OverheadCostScheduleCalculationResultsSurrogate(OverheadCostScheduleCalculationResults value) =>
        value == null
            ? null
            : new OverheadCostScheduleCalculationResultsSurrogate(
                value.Id,
                value.Total,
                value.ResourceUsage,
                value.MatrixItemUsage,
                (Dictionary<Guid, decimal>)value.CarbonFactorTotals,
                value.LastCalculated,
                value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                value.Version,
                value.AnticipatedTotal);

    /// <summary>
    /// Arguments follow the entity constructor's own order, so AnticipatedTotal comes before
    /// LastCalculated. Shard types are converted back to SerializableType. Version is not a
    /// constructor argument, so it is set in the initializer after construction.
    /// </summary>
    public static implicit operator OverheadCostScheduleCalculationResults(OverheadCostScheduleCalculationResultsSurrogate value) =>
        value == null
            ? null
            : new OverheadCostScheduleCalculationResults(
                value.ProjectId,
                value.Total,
                value.ResourceUsage,
                value.MatrixItemUsage,
                value.CarbonFactorTotals,
                value.AnticipatedTotal,
                value.LastCalculated,
                value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value))
            {
                Version = value.Version
            };
}
