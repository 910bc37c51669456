using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    ///<summary>
    /// A marker inteface.
    ///</summary>
    public interface IRepository
    { }

    ///<summary>
    /// Base repository for fetching aggregates and their entities.
    ///</summary>
    public interface IRepository<TAggregate> : IRepository where TAggregate : IAggregate
    {
        TAggregate Get(Guid id);

        void Add(TAggregate aggregate);

        void Update(TAggregate aggregate);

        void Delete(TAggregate aggregate);
    }
}
