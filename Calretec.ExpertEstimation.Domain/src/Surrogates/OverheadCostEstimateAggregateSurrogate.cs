/*
 * Wraps an OverheadCostEstimateAggregate for protobuf-net, with the same three tagged values as
 * the direct-cost surrogate: project id, shard types keyed by shard id, and version. The implicit
 * operators copy the shard map in each direction, converting every SerializableType to or from its
 * surrogate, and map null to null. The parameterless constructor starts with an empty map.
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
    public class OverheadCostEstimateAggregateSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public IDictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

        [ProtoMember(3)]
        public int Version { get; }

        public OverheadCostEstimateAggregateSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
        }

        public OverheadCostEstimateAggregateSurrogate(
            Guid projectId,
            IDictionary<Guid, SerializableTypeSurrogate> shardTypesById,
            int version)
        {
            ProjectId = projectId;
            ShardTypesById = shardTypesById;
            Version = version;
        }

        /// <summary>
        /// The aggregate's Id is written as ProjectId. The shard map is copied into a new
        /// dictionary whose values are converted to SerializableTypeSurrogate, so the surrogate
        /// does not share the aggregate's dictionary.
        /// </summary>
        public static implicit operator OverheadCostEstimateAggregateSurrogate(
            OverheadCostEstimateAggregate value)
        {
            return value is not null
                ? new OverheadCostEstimateAggregateSurrogate(
                    value.Id,
                    value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                    value.Version
                )
                : null;
        }

        /// <summary>
        /// Builds the aggregate from ProjectId and a new map whose values are converted back to
        /// SerializableType.
        /// </summary>
        public static implicit operator OverheadCostEstimateAggregate(
            OverheadCostEstimateAggregateSurrogate value)
        {
            return value is not null
                ? new OverheadCostEstimateAggregate(
                    value.ProjectId,
                    value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value))
                {
                    // Version is not a constructor argument, so it is set in the initializer right
                    // after construction to restore the stored value.
                    Version = value.Version
                }
                : null;
        }
    }
}
