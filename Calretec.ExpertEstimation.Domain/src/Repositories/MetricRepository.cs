/*
 * Repository for Metrics with all of its behaviour taken from SerialWriteAccessRepository. The
 * constructor hands the controller and session factory to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class MetricRepository : SerialWriteAccessRepository<Metrics>, IMetricRepository
    {
        public MetricRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
