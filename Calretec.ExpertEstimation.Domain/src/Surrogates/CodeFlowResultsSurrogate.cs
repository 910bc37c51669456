/*
 * Carries a project's code flow results header across protobuf serialization: the project id, a
 * map from shard id to the shard's serializable type, the last calculation time and a version
 * number. Both operators rebuild the shard map, converting each value between SerializableType and
 * its surrogate. On the way back Version is set after construction. Null converts to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeFlowResultsSurrogate
    {
        [ProtoMember(1)] public Guid ProjectId { get; }
        /// <summary>
        /// The property is typed as IDictionary, but both constructors store a Dictionary, so a
        /// deserialized instance starts with an empty, non-null map.
        /// </summary>
        [ProtoMember(2)] public IDictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }
        [ProtoMember(3)] public NullableDateTimeOffsetSurrogate LastCalculated { get; }
        /// <summary>
        /// Version is not a parameter of the CodeFlowResults constructor, so the reverse operator
        /// copies it separately.
        /// </summary>
        [ProtoMember(4)] public int Version { get; }


        /// <summary>
        /// Leaves ProjectId as Guid.Empty, LastCalculated null and Version 0.
        /// </summary>
        public CodeFlowResultsSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
        }

        public CodeFlowResultsSurrogate(
            Guid projectId,
            Dictionary<Guid, SerializableTypeSurrogate> shardTypesById,
            NullableDateTimeOffsetSurrogate lastCalculated, int version
        )
        {
            ProjectId = projectId;
            ShardTypesById = shardTypesById;
            LastCalculated = lastCalculated;
            Version = version;
        }

        /// <summary>
        /// The entity's Id goes into ProjectId; the shard map is a new dictionary with the same
        /// keys and each type converted to its surrogate.
        /// </summary>
        public static implicit operator CodeFlowResultsSurrogate(
            CodeFlowResults value
        )
        {
            if (value is null) { return null; }

            return new CodeFlowResultsSurrogate(
                                                 value.Id,
                                                 value.ShardTypesById
                                                      .ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                                                 value.LastCalculated,
                                                 value.Version);
        }


        /// <summary>
        /// The object initializer sets Version after the constructor has run, so the constructor
        /// never sees the stored version.
        /// </summary>
        public static implicit operator CodeFlowResults(
            CodeFlowResultsSurrogate value
        )
        {
            if (value is null) { return null; }

            return new CodeFlowResults(
                                        value.ProjectId,
                                        value.ShardTypesById
                                             .ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value),
                                        value.LastCalculated) { Version = value.Version };
        }
    }
}
