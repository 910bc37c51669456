/*
 * Gives MetricCalculationResults aggregates a repository by inheriting
 * SerialWriteAccessRepository. Nothing is added or overridden, and the constructor passes the
 * aggregate controller and session factory straight to the base constructor.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class MetricCalculationResultsRepository
        : SerialWriteAccessRepository<MetricCalculationResults>, IMetricCalculationResultsRepository
    {
        public MetricCalculationResultsRepository(
            IAggregateController aggregateController,
            Func<ISession> sessionFactory)
            : base(aggregateController, sessionFactory)
        {
        }
    }
}
