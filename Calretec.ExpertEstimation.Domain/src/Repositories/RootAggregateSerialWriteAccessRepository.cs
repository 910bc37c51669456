using System;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Base of the repositories of a server-wide aggregate stored under one known id: the
    /// derived repository exposes reads and writes of that id, this base keeps the aggregate
    /// controller's caching and write locking.
    /// </summary>
    public abstract class RootAggregateSerialWriteAccessRepository<TAggregate> : SerialWriteAccessRepository<TAggregate>, IRootAggregateSerialWriteAccessRepository<TAggregate>
        where TAggregate : Aggregate
    {
        protected RootAggregateSerialWriteAccessRepository(IAggregateController aggregateController, Func<ISession> sessionFactory)
            : base(aggregateController, sessionFactory)
        {
        }
    }
}
