/*
 * Write access for aggregates: adding and deleting go through a unit of work, and delete returns a
 * bool. Contains checks an id without a unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IRootAggregateSerialWriteAccessRepository<TAggregate> : IRepository where TAggregate : Aggregate
    {
        void Add(TAggregate aggregate, IUnitOfWork unitOfWork);
        bool Delete(Guid id, IUnitOfWork unitOfWork);
        bool Contains(Guid id);
    }
}
