/*
 * Converts a project's MarginResults aggregate to and from a protobuf-net contract. It carries the
 * project id, the margin results payload and a version number. Null maps to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MarginResultsSurrogate
    {
        public MarginResultsSurrogate()
        {
        }

        public MarginResultsSurrogate(Guid projectId, ProjectMarginResultsSurrogate projectMarginResults, int version)
        {
            this.ProjectId = projectId;
            this.ProjectMarginResults = projectMarginResults;
            this.Version = version;
        }

        /// <summary>
        /// Filled from the aggregate's Id, so the aggregate identifier is stored under the name
        /// ProjectId.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Passed straight from the aggregate's ProjectMarginResults in the outbound operator and
        /// back in the inbound one.
        /// </summary>
        [ProtoMember(2)]
        public ProjectMarginResultsSurrogate ProjectMarginResults { get; }

        [ProtoMember(3)]
        public int Version { get; }

        public static implicit operator MarginResultsSurrogate(MarginResults value)
        {
            return value == null
                ? (MarginResultsSurrogate)null
                : new MarginResultsSurrogate(value.Id, value.ProjectMarginResults, value.Version);
        }

        /// <summary>
        /// Version is restored through an initializer because the MarginResults constructor takes
        /// only the project id and results. Without it, a reloaded aggregate would not carry its
        /// stored version.
        /// </summary>
        public static implicit operator MarginResults(MarginResultsSurrogate value)
        {
            return value == null
                ? (MarginResults) null
                : new MarginResults(value.ProjectId, value.ProjectMarginResults){ Version = value.Version };
        }
    }
}
