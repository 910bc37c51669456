/*
 * Binds EscalationItemResults aggregates to SerialWriteAccessRepository without adding members.
 * The controller and session factory are forwarded unchanged to the base constructor.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class EscalationItemResultsRepository : SerialWriteAccessRepository<EscalationItemResults>, IEscalationItemResultsRepository
    {
        public EscalationItemResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
