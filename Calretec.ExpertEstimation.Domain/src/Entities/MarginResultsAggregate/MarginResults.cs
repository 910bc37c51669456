/*
 * Holds one project's calculated margin results as an aggregate tied one-to-one to that project,
 * persisted through a ProtoBuf surrogate.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate
{
    [ProtoContract(Surrogate = typeof(MarginResultsSurrogate))]
    public class MarginResults : OneToOneAggregateOfAProject, IGetPersisted
    {
        /// <summary>
        /// Leaves ProjectMarginResults null until a serializer fills it.
        /// </summary>
        public MarginResults()
        {
        }

        public MarginResults(Guid projectId)
            : base(projectId)
        {
            ProjectMarginResults = new ProjectMarginResults();
        }

        [JsonConstructor]
        public MarginResults(Guid projectId, ProjectMarginResults projectMarginResults)
            : base(projectId)
        {
            // Null JSON input becomes an empty result, unlike EstimatedCosts.
            ProjectMarginResults = projectMarginResults ?? new ProjectMarginResults();
        }
        
        public ProjectMarginResults ProjectMarginResults { get; private set; }

        /// <summary>
        /// No null substitution here, so this can set the results back to null.
        /// </summary>
        public void SetProjectMarginResults(ProjectMarginResults marginResults)
        {
            ProjectMarginResults = marginResults;
        }
    }
}
