/*
 * Converts the ProjectPolicies aggregate to and from a protobuf-net contract holding the project
 * id, a list of policy surrogates and a version. Each policy passes through ProjectPolicy and the
 * implicit conversions in ProjectPolicySurrogate, so the per-item mapping lives there. Null maps
 * to null both ways.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectPoliciesSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        
        [ProtoMember(2)]
        public List<ProjectPolicySurrogate> Policies { get; }
        
        [ProtoMember(3)]
        public int Version { get; }
        
        /// <summary>
        /// Defaults to an empty list so a surrogate with no policies has an empty collection rather
        /// than null.
        /// </summary>
        public ProjectPoliciesSurrogate()
        {
            Policies = new List<ProjectPolicySurrogate>();
        }

        public ProjectPoliciesSurrogate(Guid projectId, List<ProjectPolicySurrogate> policies, int version)
        {
            ProjectId = projectId;
            Policies = policies;
            Version = version;
        }
        
        public static implicit operator ProjectPoliciesSurrogate(ProjectPolicies value)
        {
            // Each item is cast to ProjectPolicy first so that the implicit conversion to
            // ProjectPolicySurrogate applies.
            return value != null ? new ProjectPoliciesSurrogate(value.Id,
                    value.Policies.Select(i => (ProjectPolicySurrogate)(ProjectPolicy)i).ToList(), value.Version) :
                (ProjectPoliciesSurrogate) null;
        }

        public static implicit operator ProjectPolicies(ProjectPoliciesSurrogate value)
        {
            // Items are rebuilt as ProjectPolicy and handed to the aggregate as IProjectPolicy;
            // Version is assigned afterwards through the initializer.
            return value != null
                ? new ProjectPolicies(value.ProjectId,
                    value.Policies.Select(i => (IProjectPolicy)(ProjectPolicy)i).ToList()){Version = value.Version}
                : null;
        }
    }
}
