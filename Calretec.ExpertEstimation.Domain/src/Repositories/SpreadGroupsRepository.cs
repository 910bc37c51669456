using System;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Spread groups of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class SpreadGroupsRepository : SerialWriteAccessRepository<SpreadGroups>, ISpreadGroupsRepository
    {
        public SpreadGroupsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
