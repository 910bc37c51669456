/*
 * Carries a project's calculation result as a protobuf-net contract: its id, last-modified time,
 * two calculated flags, an optional total and a version. It converts to and from ProjectResult,
 * with null mapping to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectResultSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        
        [ProtoMember(2)]
        public DateTimeOffset LastModifiedDate { get; }
        
        [ProtoMember(3)]
        public bool IsCalculatedForResources { get; }
        
        [ProtoMember(4)]
        public bool IsCalculated { get; }
        
        /// <summary>
        /// The total is nullable and is passed straight through both conversions, so a project with
        /// no total keeps null rather than zero.
        /// </summary>
        [ProtoMember(5)]
        public decimal? ProjectTotal { get; }
        
        [ProtoMember(6)]
        public int Version { get; }

        public ProjectResultSurrogate()
        {
        }

        /// <summary>
        /// The two bool parameters are adjacent, so their order matters, and a swap would compile
        /// unnoticed.
        /// </summary>
        public ProjectResultSurrogate(Guid projectId, DateTimeOffset lastModifiedDate, bool isCalculatedForResources, bool isCalculated, decimal? projectTotal, int version)
        {
            ProjectId = projectId;
            LastModifiedDate = lastModifiedDate;
            IsCalculatedForResources = isCalculatedForResources;
            IsCalculated = isCalculated;
            ProjectTotal = projectTotal;
            Version = version;
        }
        
        public static implicit operator ProjectResultSurrogate(ProjectResult value)
        {
            return value != null
                ? new ProjectResultSurrogate(value.Id, value.LastModifiedDate, value.IsCalculatedForResources,
                    value.IsCalculated, value.ProjectTotal, value.Version)
                : (ProjectResultSurrogate) null;
        }

        public static implicit operator ProjectResult(ProjectResultSurrogate value)
        {
            // The entity's id comes from ProjectId. Version is not a constructor argument and is
            // set afterwards through the initializer.
            return value != null ? new ProjectResult(value.ProjectId, value.LastModifiedDate,
                value.IsCalculatedForResources, value.IsCalculated, value.ProjectTotal){Version = value.Version} : null;
        }
    }
}
