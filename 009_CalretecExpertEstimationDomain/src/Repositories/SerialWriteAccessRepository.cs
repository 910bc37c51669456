using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Base of the repositories of one aggregate type: reads come from the aggregate controller's
    /// cache, writes take the controller's write lock for the unit of work, and every call opens
    /// its own session from the factory and disposes it when done.
    /// </summary>
    public abstract class SerialWriteAccessRepository<TAggregate> : ISerialWriteAccessRepository<TAggregate>
        where TAggregate : Aggregate
    {
        private readonly IAggregateController _aggregateController;
        private readonly Func<ISession> _sessionFactory;

        protected SerialWriteAccessRepository(IAggregateController aggregateController, Func<ISession> sessionFactory)
        {
            _aggregateController = aggregateController ?? throw new ArgumentNullException(nameof(aggregateController));
            _sessionFactory = sessionFactory ?? throw new ArgumentNullException(nameof(sessionFactory));
        }

        public TAggregate GetForRead(Guid id, bool doNotCache = false) =>
            ExecuteSession(s => _aggregateController.GetForRead<TAggregate>(id, s, doNotCache));

        /// <summary>
        /// Keeps the order of the ids; a missing aggregate gives null in its place.
        /// </summary>
        public TAggregate[] GetManyForRead(Guid[] ids, bool doNotCache = false) =>
            ExecuteSession(s => ids.Select(id => _aggregateController.GetForRead<TAggregate>(id, s, doNotCache)).ToArray());

        public TAggregate GetForWrite(Guid id, IUnitOfWork unitOfWork) =>
            ExecuteSession(s => _aggregateController.GetForWrite<TAggregate>(id, unitOfWork, s));

        public void Add(TAggregate aggregate, IUnitOfWork unitOfWork) =>
            ExecuteSession(s => _aggregateController.Add(aggregate, unitOfWork, s));

        public bool Delete(Guid id, IUnitOfWork unitOfWork) =>
            ExecuteSession(s => _aggregateController.Delete<TAggregate>(id, unitOfWork, s));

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
