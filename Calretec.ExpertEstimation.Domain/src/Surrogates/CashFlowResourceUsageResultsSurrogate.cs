/*
 * Converts a CashFlowResourceUsageResults entity to and from a protobuf-net contract, so the
 * entity can be written and read as a protobuf message. Going out, the entity's identifiers,
 * last-calculated stamp and version are copied, and the shard map is rebuilt with each value cast
 * to SerializableTypeSurrogate. Coming back, the entity is rebuilt and Version is restored
 * afterwards. Null converts to null both ways.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowResourceUsageResultsSurrogate
    {
        /// <summary>
        /// The ProtoMember numbers are the field tags in the encoded message, so renumbering or
        /// reusing one stops stored data from reading back into the same properties.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        [ProtoMember(2)]
        public Guid CashFlowScenarioId { get; }
        [ProtoMember(3)]
        public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }
        [ProtoMember(4)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }
        [ProtoMember(5)]
        public int Version { get; }

        /// <summary>
        /// Chains to the full constructor with an empty shard map and defaults, so an instance made
        /// without arguments holds no null map.
        /// </summary>
        public CashFlowResourceUsageResultsSurrogate() : this(default, default, new Dictionary<Guid, SerializableTypeSurrogate>(), default(NullableDateTimeOffsetSurrogate), default) { }

        public CashFlowResourceUsageResultsSurrogate(
            Guid projectId,
            Guid cashFlowScenarioId,
            Dictionary<Guid, SerializableTypeSurrogate> shardTypesById,
            NullableDateTimeOffsetSurrogate lastCalculated,
            int version
            )
        {
            ProjectId = projectId;
            CashFlowScenarioId = cashFlowScenarioId;
            ShardTypesById = shardTypesById;
            LastCalculated = lastCalculated;
            Version = version;
        }

        public static implicit operator CashFlowResourceUsageResultsSurrogate(CashFlowResourceUsageResults value)
        {
            // The entity's Id is stored as ProjectId, and the reverse operator passes it back as
            // the first constructor argument, so a round trip keeps the same identifier.
            return value == null ? null : new CashFlowResourceUsageResultsSurrogate(
                value.Id,
                value.CashFlowScenarioId,
                value.ShardTypesById.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (SerializableTypeSurrogate)i.Value
                ),
                value.LastCalculated,
                value.Version
            );
        }

        public static implicit operator CashFlowResourceUsageResults(CashFlowResourceUsageResultsSurrogate value)
        {
            // Version is not an entity constructor parameter, so it is set in an object
            // initializer after construction.
            return value == null ? null : new CashFlowResourceUsageResults(
                value.ProjectId,
                value.CashFlowScenarioId,
                value.ShardTypesById.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (SerializableType)i.Value
                ),
                value.LastCalculated
            ){ Version = value.Version };
        }
    }
}
