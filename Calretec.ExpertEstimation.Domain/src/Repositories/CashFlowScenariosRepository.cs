/*
 * Gives CashFlowScenarios aggregates their repository by inheriting SerialWriteAccessRepository.
 * The controller and session factory go straight to the base constructor.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class CashFlowScenariosRepository : SerialWriteAccessRepository<CashFlowScenarios>, ICashFlowScenariosRepository
    {
        public CashFlowScenariosRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
