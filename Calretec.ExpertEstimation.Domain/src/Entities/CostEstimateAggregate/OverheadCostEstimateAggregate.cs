/*
 * Cost estimate aggregate for overhead costs. Every constructor forwards to CostEstimateAggregate.
 * The class only decides which domain facts are raised when an estimate is created or removed.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    [ProtoContract(Surrogate = typeof(OverheadCostEstimateAggregateSurrogate))]
    public class OverheadCostEstimateAggregate : CostEstimateAggregate, IOverheadCostEstimateAggregate
    {
        public OverheadCostEstimateAggregate() { }

        public OverheadCostEstimateAggregate(Guid projectId) : base(projectId)
        { }
        
        public OverheadCostEstimateAggregate(Guid projectId, IDictionary<Guid, SerializableType> shardTypesById) : base(projectId, shardTypesById)
        { }

        protected override void RaiseCostEstimateCreatedFact(Guid estimateId)
        {
            // The fact pairs this aggregate's Id with the Id of the new estimate.
            DomainFacts.Raise(new OverheadCostEstimateCreated(Id, estimateId));
        }

        protected override void RaiseCostEstimateRemovedFact(Guid estimateId)
        {
            // Same pattern as the created fact, using the OverheadCostEstimateRemoved type.
            DomainFacts.Raise(new OverheadCostEstimateRemoved(Id, estimateId));
        }
    }
}
