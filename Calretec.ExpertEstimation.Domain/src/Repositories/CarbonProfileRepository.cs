/*
 * Binds CarbonProfiles aggregates to the shared SerialWriteAccessRepository base, passing the
 * aggregate controller and session factory through unchanged, with no members of its own.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class CarbonProfileRepository : SerialWriteAccessRepository<CarbonProfiles>, ICarbonProfileRepository
    {
        public CarbonProfileRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
