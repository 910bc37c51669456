/*
 * Cost estimate aggregate for direct costs. Its constructors pass straight through to
 * CostEstimateAggregate. Its own behaviour is choosing which domain facts are raised for a created
 * or removed estimate.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    [ProtoContract(Surrogate = typeof(DirectCostEstimateAggregateSurrogate))]
    public class DirectCostEstimateAggregate : CostEstimateAggregate, IDirectCostEstimateAggregate
    {
        public DirectCostEstimateAggregate(){ }

        public DirectCostEstimateAggregate(Guid projectId) : base(projectId)
        { }
        
        public DirectCostEstimateAggregate(Guid projectId, IDictionary<Guid, SerializableType> shardTypesById) : base(projectId, shardTypesById)
        { }

        protected override void RaiseCostEstimateCreatedFact(Guid estimateId)
        {
            // The fact carries this aggregate's Id together with the Id of the created estimate.
            DomainFacts.Raise(new DirectCostEstimateCreated(Id, estimateId));
        }

        protected override void RaiseCostEstimateRemovedFact(Guid estimateId)
        {
            // Same pattern as the created fact, using the DirectCostEstimateRemoved type.
            DomainFacts.Raise(new DirectCostEstimateRemoved(Id, estimateId));
        }
    }
}
