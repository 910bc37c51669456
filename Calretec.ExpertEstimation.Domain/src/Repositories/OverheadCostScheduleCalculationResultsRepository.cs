/*
 * Repository for OverheadCostScheduleCalculationResults that relies entirely on
 * SerialWriteAccessRepository. Its constructor forwards the aggregate controller and the session
 * factory to the base as given, and the class declares no members of its own.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class OverheadCostScheduleCalculationResultsRepository : SerialWriteAccessRepository<OverheadCostScheduleCalculationResults>, IOverheadCostScheduleCalculationResultsRepository
    {
        public OverheadCostScheduleCalculationResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
