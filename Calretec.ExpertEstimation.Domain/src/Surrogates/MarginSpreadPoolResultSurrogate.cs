/*
 * Carries a MarginSpreadPoolResult's seven margin and spread dictionaries in a form protobuf-net
 * can serialize, with implicit conversions in both directions. Going to the surrogate, every
 * dictionary is copied into a new one. Coming back, only the per-source nested dictionary is
 * rebuilt, and the other six go to the domain constructor as they are. A null on either side
 * converts to null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class MarginSpreadPoolResultSurrogate
{
    /// <summary>
    /// Parameterless constructor for the serializer. The property initializers leave each
    /// dictionary empty rather than null.
    /// </summary>
    public MarginSpreadPoolResultSurrogate()
    {
    }

    /// <summary>
    /// Stores the given dictionaries without copying them, so a null argument replaces the empty
    /// default with null.
    /// </summary>
    public MarginSpreadPoolResultSurrogate(Dictionary<ResourceType, decimal> regularSpreadValue,
        Dictionary<ResourceType, decimal> specificAllocationValue,
        Dictionary<Guid, Dictionary<ResourceType, decimal?>> specificAllocationValueBySourceId,
        Dictionary<ResourceType, decimal?> allocatedMargin,
        Dictionary<ResourceType, decimal?> allocatedMarginFromResourcesWithSellRates,
        Dictionary<ResourceType, decimal?> allocatedSpecificExtraMargin,
        Dictionary<ResourceType, decimal?> allocatedSpecificOverrideMargin)
    {
        RegularSpreadValue = regularSpreadValue;
        SpecificAllocationValue = specificAllocationValue;
        SpecificAllocationValueBySourceId = specificAllocationValueBySourceId;
        AllocatedMargin = allocatedMargin;
        AllocatedMarginFromResourcesWithSellRates = allocatedMarginFromResourcesWithSellRates;
        AllocatedSpecificExtraMargin = allocatedSpecificExtraMargin;
        AllocatedSpecificOverrideMargin = allocatedSpecificOverrideMargin;
    }

    /// <summary>
    /// The ProtoMember numbers are the wire field numbers. Renumbering or reusing one makes earlier
    /// serialized data land in the wrong property or be skipped.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<ResourceType, decimal> RegularSpreadValue { get; set; } = new();

    [ProtoMember(2)]
    public Dictionary<ResourceType, decimal> SpecificAllocationValue { get; set; } = new();

    /// <summary>
    /// Nested map keyed by source Guid. Its inner values are nullable decimals, unlike the two
    /// non-nullable maps above.
    /// </summary>
    [ProtoMember(3)]
    public Dictionary<Guid, Dictionary<ResourceType, decimal?>> SpecificAllocationValueBySourceId
    {
        get;
        set;
    } = new();

    [ProtoMember(4)]
    public Dictionary<ResourceType, decimal?> AllocatedMargin { get; set; } = new();

    [ProtoMember(5)]
    public Dictionary<ResourceType, decimal?> AllocatedMarginFromResourcesWithSellRates { get; set; } = new();

    [ProtoMember(6)]
    public Dictionary<ResourceType, decimal?> AllocatedSpecificExtraMargin { get; set; } = new();

    [ProtoMember(7)]
    public Dictionary<ResourceType, decimal?> AllocatedSpecificOverrideMargin { get; set; } = new();

    public static implicit operator MarginSpreadPoolResultSurrogate(MarginSpreadPoolResult? value)
    {
        // Each map is copied into a new dictionary, so later changes to the domain object's
        // collections do not reach the surrogate. A null inner map for a source becomes an empty
        // dictionary: a source Guid mapped to null is stored as that Guid mapped to {}.
        return value is null
            ? null
            : new MarginSpreadPoolResultSurrogate(
                value.RegularSpreadValue.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                value.SpecificAllocationValue.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                value.SpecificAllocationValueBySourceId.ToDictionaryWithCapacity(i => i.Key,
                    i => i.Value?.ToDictionaryWithCapacity(j => j.Key, j => j.Value) ??
                         new Dictionary<ResourceType, decimal?>()),
                value.AllocatedMargin.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                value.AllocatedMarginFromResourcesWithSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                value.AllocatedSpecificExtraMargin.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                value.AllocatedSpecificOverrideMargin.ToDictionaryWithCapacity(i => i.Key, i => i.Value)
            );
    }

    public static implicit operator MarginSpreadPoolResult(MarginSpreadPoolResultSurrogate? value)
    {
        // Only the nested map is rebuilt. Each inner Dictionary is upcast to the IDictionary type
        // the domain constructor takes, null inner maps become empty, and a null outer map becomes
        // an empty dictionary. The remaining six dictionaries are not copied here.
        return value is null
            ? null
            : new MarginSpreadPoolResult(
                value.RegularSpreadValue,
                value.SpecificAllocationValue,
                value.SpecificAllocationValueBySourceId?.ToDictionaryWithCapacity(i => i.Key,
                    i => (IDictionary<ResourceType, decimal?>)i.Value ??
                         new Dictionary<ResourceType, decimal?>()) ??
                new Dictionary<Guid, IDictionary<ResourceType, decimal?>>(),
                value.AllocatedMargin,
                value.AllocatedMarginFromResourcesWithSellRates,
                value.AllocatedSpecificExtraMargin,
                value.AllocatedSpecificOverrideMargin
            );
    }
}
