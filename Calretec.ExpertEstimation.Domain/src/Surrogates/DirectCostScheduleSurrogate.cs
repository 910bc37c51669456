/*
 * Converts a direct cost schedule to and from a protobuf-net contract. The contract holds the
 * project id, the lock record id, the version, a map of shard types and a map of line numbers per
 * item. Shard types are rebuilt entry by entry through the SerializableType surrogate casts in
 * both directions. A missing line-number map becomes an empty one on either side. The restored
 * schedule receives a concurrent dictionary copy of the map and has its Version set after
 * construction.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class DirectCostScheduleSurrogate
	{
		[ProtoMember(1)] public Guid ProjectId { get; }
		[ProtoMember(2)] public Guid SpreadNominationLockRecordId { get; }
		[ProtoMember(3)] public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }
		[ProtoMember(4)] public int Version { get; }
		[ProtoMember(5)] public Dictionary<Guid, int> LineNumberByItemId { get; }

		public DirectCostScheduleSurrogate()
		{
			ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
			LineNumberByItemId = new Dictionary<Guid, int>();
		}

		public DirectCostScheduleSurrogate(
			Guid projectId,
			Guid spreadNominationLockRecordId,
			Dictionary<Guid, SerializableTypeSurrogate> shardTypesById,
			int version,
			Dictionary<Guid, int> lineNumberByItemId)
		{
			ProjectId = projectId;
			SpreadNominationLockRecordId = spreadNominationLockRecordId;
			ShardTypesById = shardTypesById;
			Version = version;
			LineNumberByItemId = lineNumberByItemId;
		}

		/// <summary>
		/// The schedule's Id is stored as ProjectId, and that same value comes back as the first
		/// constructor argument of the restored schedule.
		/// </summary>
		public static implicit operator DirectCostScheduleSurrogate(DirectCostSchedule value)
		{
			return value == null ? null : new DirectCostScheduleSurrogate(
				value.Id,
				value.SpreadNominationLockRecordId,
				value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
				value.Version,
				value.LineNumbersByItemId?.ToDictionaryWithCapacity(i => i.Key, i => i.Value) ?? new Dictionary<Guid, int>()
			);
		}

		public static implicit operator DirectCostSchedule(DirectCostScheduleSurrogate value)
		{
			return value == null ? null : new DirectCostSchedule(
				value.ProjectId,
				value.SpreadNominationLockRecordId,
				value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value),
				value.LineNumberByItemId == null ? new ConcurrentDictionary<Guid, int>() : new ConcurrentDictionary<Guid, int>(value.LineNumberByItemId))
			{
				// Version is not a constructor argument, so it is assigned here, after the
				// constructor has run.
				Version = value.Version
			};
		}
	}
}
