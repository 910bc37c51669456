/*
 * Stores a project's spread result, its last calculation time and the aggregate's Version for
 * protobuf-net. The nested spread result travels through ProjectSpreadResultSurrogate's
 * conversion. Version is restored through an object initializer.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SpreadResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public ProjectSpreadResultSurrogate ProjectSpreadResult { get; }

        [ProtoMember(3)]
        public DateTimeOffset? LastCalculated { get; }

        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// Nothing is pre-created, so ProjectSpreadResult stays null until it is set.
        /// </summary>
        public SpreadResultsSurrogate()
        {
        }

        public SpreadResultsSurrogate(Guid projectId, ProjectSpreadResultSurrogate projectSpreadResult, DateTimeOffset? lastCalculated, int version)
        {
            ProjectId = projectId;
            ProjectSpreadResult = projectSpreadResult;
            LastCalculated = lastCalculated;
            Version = version;
        }

        public static implicit operator SpreadResultsSurrogate(SpreadResults value)
        {
            // Id becomes ProjectId. value.ProjectSpreadResult is passed without a cast, so its
            // type must already convert implicitly to ProjectSpreadResultSurrogate.
            return value == null ? null : new SpreadResultsSurrogate(
                value.Id,
                value.ProjectSpreadResult,
                value.LastCalculated,
                value.Version);
        }

        /// <summary>
        /// Results stored before any spread ran come back with an empty spread result, as a new
        /// aggregate has.
        /// </summary>
        public static implicit operator SpreadResults(SpreadResultsSurrogate value)
        {
            // The cast binds tighter than ??, so the surrogate is converted first. The fallback
            // applies only when that conversion yields null.
            return value == null ? null : new SpreadResults(
                    value.ProjectId,
                    (ProjectSpreadResult)value.ProjectSpreadResult ?? new ProjectSpreadResult(),
                    value.LastCalculated)
                { Version = value.Version };
        }
    }
}
