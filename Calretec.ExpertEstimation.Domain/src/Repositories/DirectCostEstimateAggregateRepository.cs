/*
 * Exposes DirectCostEstimateAggregate through the generic SerialWriteAccessRepository. Nothing is
 * overridden, and both constructor arguments are handed straight to the base class.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class DirectCostEstimateAggregateRepository : SerialWriteAccessRepository<DirectCostEstimateAggregate>, IDirectCostEstimateAggregateRepository
    {
        public DirectCostEstimateAggregateRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
