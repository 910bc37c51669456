using System;
using System.Collections.Concurrent;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Base of the repositories of one aggregate type: reads come from the aggregate controller's
    /// cache, writes take the controller's write lock for the unit of work, and every call opens
    /// its own session from the factory and disposes it when done. A read inside a unit of work
    /// (the repository lives as long as its lifetime scope) sees that unit's own writes: the copy
    /// taken for write or added is answered until the unit commits or is dropped.
    /// </summary>
    public abstract class SerialWriteAccessRepository<TAggregate> : ISerialWriteAccessRepository<TAggregate>
        where TAggregate : Aggregate
    {
        private readonly IAggregateController _aggregateController;
        private readonly Func<ISession> _sessionFactory;
        private readonly ConcurrentDictionary<Guid, TAggregate> _writtenById = new ConcurrentDictionary<Guid, TAggregate>();

        protected SerialWriteAccessRepository(IAggregateController aggregateController, Func<ISession> sessionFactory)
        {
            _aggregateController = aggregateController ?? throw new ArgumentNullException(nameof(aggregateController));
            _sessionFactory = sessionFactory ?? throw new ArgumentNullException(nameof(sessionFactory));
        }

        public TAggregate GetForRead(Guid id, bool doNotCache = false) =>
            _writtenById.TryGetValue(id, out var written) ? written : ExecuteSession(s => _aggregateController.GetForRead<TAggregate>(id, s, doNotCache));

        /// <summary>
        /// Keeps the order of the ids; a missing aggregate gives null in its place.
        /// </summary>
        public TAggregate[] GetManyForRead(Guid[] ids, bool doNotCache = false) =>
            ids.Select(id => GetForRead(id, doNotCache)).ToArray();

        public TAggregate GetForWrite(Guid id, IUnitOfWork unitOfWork) =>
            Written(id, ExecuteSession(s => _aggregateController.GetForWrite<TAggregate>(id, unitOfWork, s)), unitOfWork);

        public void Add(TAggregate aggregate, IUnitOfWork unitOfWork)
        {
            ExecuteSession(s => _aggregateController.Add(aggregate, unitOfWork, s));
            Written(aggregate.Id, aggregate, unitOfWork);
        }

        public bool Delete(Guid id, IUnitOfWork unitOfWork)
        {
            _writtenById.TryRemove(id, out _);
            return ExecuteSession(s => _aggregateController.Delete<TAggregate>(id, unitOfWork, s));
        }

        private TAggregate Written(Guid id, TAggregate aggregate, IUnitOfWork unitOfWork)
        {
            if (aggregate != null && unitOfWork is ICommittable committable && _writtenById.TryAdd(id, aggregate))
            {
                committable.AddActionAfterCommit((committed, dirtyShardIds) => _writtenById.TryRemove(id, out _));
            }
            return aggregate;
        }

        public bool Contains(Guid id) =>
            ExecuteSession(s => _aggregateController.Contains<TAggregate>(id, s));

        protected void ExecuteSession(Action<ISession> action)
        {
            using (var session = _sessionFactory())
            {
                action(session);
            }
        }

        protected TResult ExecuteSession<TResult>(Func<ISession, TResult> func)
        {
            using (var session = _sessionFactory())
            {
                return func(session);
            }
        }
    }
}
