/*
 * Serves CashFlowResourceUsageResults aggregates entirely through the SerialWriteAccessRepository
 * base. The constructor only hands on the controller and session factory it is given.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class CashFlowResourceUsageRepository : SerialWriteAccessRepository<CashFlowResourceUsageResults>, ICashFlowResourceUsageRepository
    {
        public CashFlowResourceUsageRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
