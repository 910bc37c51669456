/*
 * Converts a project's schedule calculation results to and from a protobuf-net contract. The
 * contract holds the project id, the time of the last calculation, a map of shard types keyed by
 * Guid, and a version counter. The timestamp goes through NullableDateTimeOffsetSurrogate. Every
 * entry of the shard map is rebuilt into a new dictionary with the same key and a converted value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceScheduleCalculationResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }

        /// <summary>
        /// Keys are the same Guids as in the domain map; only the values change type, between
        /// SerializableType and SerializableTypeSurrogate.
        /// </summary>
        [ProtoMember(3)]
        public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// Starts with an empty map so ShardTypesById is not null when the object is built without
        /// arguments. LastCalculated is left null.
        /// </summary>
        public ResourceScheduleCalculationResultsSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
        }

        public ResourceScheduleCalculationResultsSurrogate(Guid projectId, NullableDateTimeOffsetSurrogate lastCalculated, Dictionary<Guid, SerializableTypeSurrogate> shardTypesById, int version)
        {
            this.ProjectId = projectId;
            this.LastCalculated = lastCalculated;
            this.ShardTypesById = shardTypesById;
            this.Version = version;
        }

        public static implicit operator ResourceScheduleCalculationResultsSurrogate(ResourceScheduleCalculationResults value)
        {
            // The domain Id becomes ProjectId. Because the source is a dictionary, its keys are
            // already unique, so the key selector produces no duplicates for the rebuilt map.
            return value == null
                ? (ResourceScheduleCalculationResultsSurrogate)null
                : new ResourceScheduleCalculationResultsSurrogate(value.Id, (NullableDateTimeOffsetSurrogate)value.LastCalculated, value.ShardTypesById.ToDictionaryWithCapacity<KeyValuePair<Guid, SerializableType>, Guid, SerializableTypeSurrogate>((Func<KeyValuePair<Guid, SerializableType>, Guid>)(i => i.Key), (Func<KeyValuePair<Guid, SerializableType>, SerializableTypeSurrogate>)(i => (SerializableTypeSurrogate)i.Value)), value.Version);
        }

        public static implicit operator ResourceScheduleCalculationResults(ResourceScheduleCalculationResultsSurrogate value)
        {
            // LastCalculated is cast back to a nullable DateTimeOffset. The constructor call takes
            // no version, so Version is assigned through the initializer after construction.
            return value == null
                ? (ResourceScheduleCalculationResults)null
                : new ResourceScheduleCalculationResults(value.ProjectId, (DateTimeOffset?)value.LastCalculated, (IDictionary<Guid, SerializableType>)value.ShardTypesById.ToDictionaryWithCapacity<KeyValuePair<Guid, SerializableTypeSurrogate>, Guid, SerializableType>((Func<KeyValuePair<Guid, SerializableTypeSurrogate>, Guid>)(i => i.Key), (Func<KeyValuePair<Guid, SerializableTypeSurrogate>, SerializableType>)(i => (SerializableType)i.Value)))
                       {
                           Version = value.Version
                       };
        }
    }
}
