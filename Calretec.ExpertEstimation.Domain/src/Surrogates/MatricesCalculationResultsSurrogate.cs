/*
 * Serializable form of MatricesCalculationResults for protobuf-net, holding the project id, the
 * last calculation time, the shard types by id and the version. The implicit operators map between
 * the two forms, converting each shard type value to or from SerializableTypeSurrogate and
 * carrying the version across. Null converts to null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class MatricesCalculationResultsSurrogate
{
    public MatricesCalculationResultsSurrogate()
    {
    }

    public MatricesCalculationResultsSurrogate(Guid projectId,
        NullableDateTimeOffsetSurrogate lastCalculated,
        IDictionary<Guid, SerializableTypeSurrogate> shardTypesById, int version)
    {
        ProjectId = projectId;
        LastCalculated = lastCalculated;
        ShardTypesById = shardTypesById;
        Version = version;
    }

    /// <summary>
    /// The properties are get-only, so the constructor supplies their values. The ProtoMember
    /// numbers fix the wire fields and must stay unchanged for stored data to read back.
    /// </summary>
    [ProtoMember(1)] public Guid ProjectId { get; }

    [ProtoMember(2)] public NullableDateTimeOffsetSurrogate LastCalculated { get; }

    [ProtoMember(3)] public IDictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; } = new Dictionary<Guid, SerializableTypeSurrogate>();

    [ProtoMember(4)] public int Version { get; }

    public static implicit operator MatricesCalculationResultsSurrogate(MatricesCalculationResults? value)
    {
        // The domain Id becomes ProjectId, and each shard type is cast to its surrogate inside a
        // new dictionary.
        return value == null
            ? null
            : new MatricesCalculationResultsSurrogate(
                value.Id,
                value.LastCalculated,
                value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                value.Version
            );
    }

    public static implicit operator MatricesCalculationResults(MatricesCalculationResultsSurrogate? value)
    {
        // Version is not passed to this MatricesCalculationResults constructor, so the object
        // initializer assigns it after construction. The explicit generic arguments name
        // SerializableType as the target value type, which lets each SerializableTypeSurrogate
        // convert implicitly.
        return value == null
            ? null
            : new MatricesCalculationResults(
                value.ProjectId,
                value.LastCalculated,
                value.ShardTypesById.ToDictionaryWithCapacity<KeyValuePair<Guid, SerializableTypeSurrogate>, Guid, SerializableType>(i => i.Key,
                    i => i.Value)
            )
            {
                Version = value.Version
            };
    }
}
