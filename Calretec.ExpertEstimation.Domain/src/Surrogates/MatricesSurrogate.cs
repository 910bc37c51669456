/*
 * Serializable form of Matrices for protobuf-net, holding the project id, the shard types by id
 * and the version. The implicit operators convert in both directions, casting each shard type to
 * or from SerializableTypeSurrogate in a new dictionary. Null converts to null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class MatricesSurrogate
{
    public MatricesSurrogate()
    {
    }

    /// <summary>
    /// Stores the shard dictionary without copying it.
    /// </summary>
    public MatricesSurrogate(Guid projectId, IDictionary<Guid, SerializableTypeSurrogate> shardTypesById, int version)
    {
        ProjectId = projectId;
        ShardTypesById = shardTypesById;
        Version = version;
    }

    /// <summary>
    /// The ProtoMember numbers fix the wire fields, and changing one breaks reading of stored data.
    /// </summary>
    [ProtoMember(1)]
    public Guid ProjectId { get; }

    [ProtoMember(2)]
    public IDictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; } = new Dictionary<Guid, SerializableTypeSurrogate>();

    [ProtoMember(3)]
    public int Version { get; }

    public static implicit operator MatricesSurrogate(Matrices? value)
    {
        return value == null
            ? null
            : new MatricesSurrogate(
                value.Id,
                value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                value.Version
            );
    }

    public static implicit operator Matrices(MatricesSurrogate? value)
    {
        return value == null
            ? null
            : new Matrices(
                value.ProjectId,
                value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value)
            )
            {
                // The Matrices constructor used here takes only the id and the shard types, so
                // Version is set afterwards through the initializer.
                Version = value.Version
            };
    }
}
