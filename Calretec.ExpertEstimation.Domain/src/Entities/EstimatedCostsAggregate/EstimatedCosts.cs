/*
 * Holds one project's calculated estimated costs as an aggregate tied one-to-one to that project.
 * It is persisted through a ProtoBuf surrogate and rebuilt from JSON through the two-argument
 * constructor.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate
{
    [ProtoContract(Surrogate = typeof(EstimatedCostsSurrogate))]
    public class EstimatedCosts : OneToOneAggregateOfAProject, IGetPersisted
    {
        /// <summary>
        /// Leaves ProjectEstimatedCosts null, so a serializer must fill it in afterwards.
        /// </summary>
        public EstimatedCosts()
        {
        }

        public EstimatedCosts(Guid projectId)
            : base(projectId)
        {
            // A new aggregate starts with an empty cost result rather than null.
            ProjectEstimatedCosts = new ProjectEstimatedCosts();
        }
        
        /// <summary>
        /// Stores the given costs as they are, so null JSON input leaves ProjectEstimatedCosts
        /// null.
        /// </summary>
        [JsonConstructor]
        public EstimatedCosts(Guid projectId, ProjectEstimatedCosts projectEstimatedCosts)
            : base(projectId)
        {
            ProjectEstimatedCosts = projectEstimatedCosts;
        }
        
        public ProjectEstimatedCosts ProjectEstimatedCosts { get; private set; }

        /// <summary>
        /// Replaces the whole result with no comparison, and null is accepted.
        /// </summary>
        public void SetProjectEstimatedCosts(ProjectEstimatedCosts projectEstimatedCosts)
        {
            ProjectEstimatedCosts = projectEstimatedCosts;
        }
    }
}
