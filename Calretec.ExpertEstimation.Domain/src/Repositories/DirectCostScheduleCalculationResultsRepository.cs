/*
 * Repository for DirectCostScheduleCalculationResults that relies entirely on
 * SerialWriteAccessRepository. Its constructor only forwards the aggregate controller and the
 * session factory to the base, and it declares no members of its own.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class DirectCostScheduleCalculationResultsRepository : SerialWriteAccessRepository<DirectCostScheduleCalculationResults>, IDirectCostScheduleCalculationResultsRepository
    {
        public DirectCostScheduleCalculationResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
