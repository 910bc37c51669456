/*
 * Gives DirectCostSchedule aggregates a repository through SerialWriteAccessRepository alone. The
 * constructor passes the aggregate controller and session factory on unchanged.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class DirectCostScheduleRepository : SerialWriteAccessRepository<DirectCostSchedule>, IDirectCostScheduleRepository
    {
        public DirectCostScheduleRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
