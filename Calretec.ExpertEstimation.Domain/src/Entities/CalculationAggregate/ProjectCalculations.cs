/*
 * Keeps, for one project, a calculation context for each scheduled calculation type, serialized
 * through a protobuf surrogate and buildable from JSON.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectCalculationsSurrogate))]
    public class ProjectCalculations : OneToOneAggregateOfAProject, IProjectCalculations
    {
        public ProjectCalculations()
        {
            CalculationContexts = new Dictionary<ScheduledCalculationType, ICalculationContext>();
        }

        public ProjectCalculations(
            Guid projectId) : base(
            projectId)
        {
            CalculationContexts = new Dictionary<ScheduledCalculationType, ICalculationContext>();
        }

        [JsonConstructor]
        public ProjectCalculations(
            Guid projectId,
            IDictionary<ScheduledCalculationType, ICalculationContext> calculationContexts) : base(projectId)
        {
            // The given dictionary becomes the live map and is not copied; the parameterless and
            // project-only constructors start with an empty map instead.
            CalculationContexts = calculationContexts;
        }

        /// <summary>
        /// Private setter: entries are changed through the dictionary itself, which holds at most
        /// one context per calculation type.
        /// </summary>
        public IDictionary<ScheduledCalculationType, ICalculationContext> CalculationContexts { get; private set; }


    }
}
