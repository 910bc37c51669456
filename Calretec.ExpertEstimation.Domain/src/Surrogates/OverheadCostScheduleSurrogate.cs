/*
 * Carries an OverheadCostSchedule through protobuf-net serialization as a project id, shard types,
 * a version and a line-number map. The two implicit operators map these in both directions. Going
 * out, each shard type becomes a SerializableTypeSurrogate and the line numbers are copied into a
 * plain Dictionary. Coming back, shard types return to SerializableType and the line numbers are
 * copied into the ConcurrentDictionary that the schedule constructor takes. Null converts to null
 * both ways.
 */
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using static Calretec.ExpertEstimation.Extensions.EnumerableExtensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class OverheadCostScheduleSurrogate
    {
        /// <summary>
        /// Both dictionaries start empty, so a surrogate built without arguments exposes no null
        /// maps.
        /// </summary>
        public OverheadCostScheduleSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
            LineNumberByItemId = new Dictionary<Guid, int>();
        }
        
        public OverheadCostScheduleSurrogate(Guid projectId, IDictionary<Guid, SerializableTypeSurrogate> shardTypesById, int version,
            Dictionary<Guid, int> lineNumberByItemId)
        {
            ProjectId = projectId;
            ShardTypesById = shardTypesById;
            Version = version;
            LineNumberByItemId = lineNumberByItemId;
        }

        [ProtoMember(1)]
        public Guid ProjectId { get; }
        
        [ProtoMember(2)]
        public IDictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

        [ProtoMember(3)]
        public int Version { get; }
        
        [ProtoMember(4)]
        public Dictionary<Guid, int> LineNumberByItemId { get; }

        public static implicit operator OverheadCostScheduleSurrogate(OverheadCostSchedule value)
        {
            if (value == null) {
                return null;
            }
            
            // A null LineNumbersByItemId on the schedule becomes an empty dictionary, so the
            // surrogate carries a map either way.
            return new OverheadCostScheduleSurrogate(value.Id,
                value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                value.Version, value.LineNumbersByItemId?.ToDictionaryWithCapacity(i => i.Key, i => i.Value) ?? new Dictionary<Guid, int>());
        }
        public static implicit operator OverheadCostSchedule(OverheadCostScheduleSurrogate value) {
            if (value == null) {
                return null;
            }

            // Line numbers are copied into a new ConcurrentDictionary, so the rebuilt schedule
            // does not share the surrogate's dictionary, and a null map yields an empty one.
            return new OverheadCostSchedule(value.ProjectId,
                value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value),
                value.LineNumberByItemId == null ? new ConcurrentDictionary<Guid, int>() : new ConcurrentDictionary<Guid, int>(value.LineNumberByItemId)) {
                // Version is not a constructor parameter, so it is restored through the
                // initializer.
                Version = value.Version
            };
        }
    }
}
