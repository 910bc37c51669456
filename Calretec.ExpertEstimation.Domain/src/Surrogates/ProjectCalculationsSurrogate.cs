/*
 * Maps ProjectCalculations, which holds a project id, a version and one calculation context per
 * ScheduledCalculationType, to and from a protobuf-net surrogate. Going out, each context is cast
 * to CalculationContext and converted to a CalculationContextSurrogate. Coming back, each
 * surrogate is converted to CalculationContext and stored as an ICalculationContext. Both
 * directions rebuild the dictionary with ToDictionaryWithCapacity and keep its keys, and null
 * converts to null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectCalculationsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        /// <summary>
        /// Keyed by calculation type, so the surrogate holds at most one context per type.
        /// </summary>
        [ProtoMember(2)]
        public Dictionary<ScheduledCalculationType, CalculationContextSurrogate> CalculationContexts { get; }

        [ProtoMember(3)]
        public int Version { get; }

        public ProjectCalculationsSurrogate()
        {
            CalculationContexts = new Dictionary<ScheduledCalculationType, CalculationContextSurrogate>();
        }

        public ProjectCalculationsSurrogate(Guid projectId, 
            Dictionary<ScheduledCalculationType, CalculationContextSurrogate> calculationContexts, int version)
        {
            ProjectId = projectId;
            CalculationContexts = calculationContexts;
            Version = version;
        }

        public static implicit operator ProjectCalculationsSurrogate(ProjectCalculations value)
        {
            return value != null
                ? new ProjectCalculationsSurrogate(value.Id,
                    value.CalculationContexts.ToDictionaryWithCapacity(i => i.Key, i => (CalculationContextSurrogate)(CalculationContext)i.Value),
                    value.Version)
                : null;
        }

        public static implicit operator ProjectCalculations(ProjectCalculationsSurrogate value)
        {
            return value != null
                ? new ProjectCalculations(
                    value.ProjectId,
                    value.CalculationContexts.ToDictionaryWithCapacity(i => i.Key, i => (ICalculationContext)(CalculationContext)i.Value)
                    ) { 
                        // Version is set after construction, because the constructor takes only
                        // the project id and the contexts.
                        Version = value.Version
                    }
                : null;
        }
    }
}
