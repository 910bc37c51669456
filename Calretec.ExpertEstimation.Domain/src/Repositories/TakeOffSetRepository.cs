using System;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Take-off sets of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class TakeOffSetRepository : SerialWriteAccessRepository<TakeOffSets>, ITakeOffSetRepository
    {
        public TakeOffSetRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
