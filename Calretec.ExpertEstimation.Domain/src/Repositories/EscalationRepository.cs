/*
 * Repository for EscalationResults with no members of its own. All behaviour comes from
 * SerialWriteAccessRepository, which receives the aggregate controller and the ISession factory
 * from the constructor.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using SmartAssembly.Attributes;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class EscalationRepository : SerialWriteAccessRepository<EscalationResults>, IEscalationRepository
    {
        [DoNotObfuscate]
        public EscalationRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
