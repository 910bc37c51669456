/*
 * Binds OverheadCostSchedule aggregates to the SerialWriteAccessRepository base. No members are
 * added, and the constructor passes both the controller and the session factory on unchanged.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class OverheadCostScheduleRepository : SerialWriteAccessRepository<OverheadCostSchedule>, IOverheadCostScheduleRepository
    {
        public OverheadCostScheduleRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
