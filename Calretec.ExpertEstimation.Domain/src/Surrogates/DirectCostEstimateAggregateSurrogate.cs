/*
 * Wraps a DirectCostEstimateAggregate for protobuf-net as three values: the project id, a map from
 * shard id to a SerializableTypeSurrogate, and a version number. The two implicit operators
 * convert in each direction and map null to null. Each one builds a new map with every value
 * converted to the other type. The parameterless constructor leaves an empty map.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class DirectCostEstimateAggregateSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public IDictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

        [ProtoMember(3)]
        public int Version { get; }

        public DirectCostEstimateAggregateSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
        }

        public DirectCostEstimateAggregateSurrogate(
            Guid projectId,
            IDictionary<Guid, SerializableTypeSurrogate> shardTypesById,
            int version)
        {
            ProjectId = projectId;
            ShardTypesById = shardTypesById;
            Version = version;
        }

        /// <summary>
        /// The aggregate's Id becomes ProjectId, and each shard type is converted to its surrogate
        /// inside a new dictionary rather than sharing the aggregate's map.
        /// </summary>
        public static implicit operator DirectCostEstimateAggregateSurrogate(DirectCostEstimateAggregate value)
        {
            return value is not null
                ? new DirectCostEstimateAggregateSurrogate(
                    value.Id,
                    value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                    value.Version
                )
                : null;
        }

        /// <summary>
        /// The aggregate constructor takes only the project id and the rebuilt shard map.
        /// </summary>
        public static implicit operator DirectCostEstimateAggregate(DirectCostEstimateAggregateSurrogate value)
        {
            return value is not null
                ? new DirectCostEstimateAggregate(
                    value.ProjectId,
                    value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value))
                {
                    // The constructor does not take the version, so this object initializer sets
                    // it after construction to restore it.
                    Version = value.Version
                }
                : null;
        }
    }
}
