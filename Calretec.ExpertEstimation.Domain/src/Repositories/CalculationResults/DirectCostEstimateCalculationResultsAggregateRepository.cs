/*
 * Repository for direct cost estimate calculation-result aggregates. All of its behaviour comes
 * from SerialWriteAccessRepository, typed to this aggregate.
 */
namespace Calretec.ExpertEstimation.Domain.Repositories.CalculationResults
{
    using System;

    using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
    using Calretec.ExpertEstimation.Domain.Interfaces;

    public class DirectCostEstimateCalculationResultsAggregateRepository : SerialWriteAccessRepository<DirectCostEstimateCalculationResultsAggregate>, IDirectCostEstimateCalculationResultsAggregateRepository
    {
        /// <summary>
        /// Passes the aggregate controller and the session factory to the base unchanged.
        /// </summary>
        public DirectCostEstimateCalculationResultsAggregateRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
