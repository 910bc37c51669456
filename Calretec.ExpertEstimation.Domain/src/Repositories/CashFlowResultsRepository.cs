/*
 * Repository for CashFlowResults that adds nothing to SerialWriteAccessRepository. Its constructor
 * forwards the aggregate controller and session factory to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class CashFlowResultsRepository : SerialWriteAccessRepository<CashFlowResults>, ICashFlowResultsRepository
    {
        public CashFlowResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
