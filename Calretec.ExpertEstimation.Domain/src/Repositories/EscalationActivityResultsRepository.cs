/*
 * Repository for EscalationActivityResults that inherits all of its reads and writes from
 * SerialWriteAccessRepository. It forwards its two dependencies to the base.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class EscalationActivityResultsRepository : SerialWriteAccessRepository<EscalationActivityResults>, IEscalationActivityResultsRepository
    {
        public EscalationActivityResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
