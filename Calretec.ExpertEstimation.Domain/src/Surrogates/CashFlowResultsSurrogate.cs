/*
 * Converts a CashFlowResults entity to and from a protobuf-net contract holding the project
 * identifier, a shard type map, the last-calculated stamp and a version. Each direction rebuilds
 * the shard map entry by entry, casting values between SerializableType and
 * SerializableTypeSurrogate. Null maps to null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowResultsSurrogate
    {
        /// <summary>
        /// Tags 1 to 4 identify fields on the wire, so a new field needs an unused number rather
        /// than a shifted one.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        [ProtoMember(2)]
        public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }
        [ProtoMember(3)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }
        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// An empty shard map and default scalars, so an argument-free instance has no null map.
        /// </summary>
        public CashFlowResultsSurrogate() : this(default, new Dictionary<Guid, SerializableTypeSurrogate>(), default(NullableDateTimeOffsetSurrogate), default) { }

        public CashFlowResultsSurrogate(
            Guid projectId,
            Dictionary<Guid, SerializableTypeSurrogate> shardTypesById,
            NullableDateTimeOffsetSurrogate lastCalculated,
            int version
            )
        {
            ProjectId = projectId;
            ShardTypesById = shardTypesById;
            LastCalculated = lastCalculated;
            Version = version;
        }

        public static implicit operator CashFlowResultsSurrogate(CashFlowResults value)
        {
            // The entity's Id becomes ProjectId here and is handed back as the first constructor
            // argument in the reverse operator.
            return value == null ? null : new CashFlowResultsSurrogate(
                value.Id,
                value.ShardTypesById.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (SerializableTypeSurrogate)i.Value
                ),
                value.LastCalculated,
                value.Version
            );
        }

        public static implicit operator CashFlowResults(CashFlowResultsSurrogate value)
        {
            // The entity constructor takes no version, so Version is assigned in the initializer
            // once the object exists.
            return value == null ? null : new CashFlowResults(
                value.ProjectId,
                value.ShardTypesById.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (SerializableType)i.Value
                ),
                value.LastCalculated
            ){ Version = value.Version };
        }
    }
}
