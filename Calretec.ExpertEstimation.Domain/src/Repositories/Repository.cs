using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Base of the repositories that read and write one aggregate type straight through the
    /// session, without the aggregate controller's cache or write locks.
    /// </summary>
    public abstract class Repository<TAggregate> : IRepository<TAggregate>
        where TAggregate : class, IAggregate
    {
        protected Repository(ISession session)
        {
            Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        protected ISession Session { get; }

        /// <summary>
        /// Null when nothing is stored under the id.
        /// </summary>
        public TAggregate Get(Guid id) => Session.Load<TAggregate>(id);

        public void Add(TAggregate aggregate) => Session.Add(aggregate);

        public void Update(TAggregate aggregate) => Session.Update(aggregate);

        public void Delete(TAggregate aggregate) => Session.Delete(aggregate);
    }
}
