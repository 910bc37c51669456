/*
 * Declares an aggregate repository that separates reads from writes. Reads take a doNotCache flag
 * that defaults to false, while fetching for write, adding and deleting each need an IUnitOfWork.
 * Delete and Contains report their outcome as a bool.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ISerialWriteAccessRepository<TAggregate> : IRepository
        where TAggregate : Aggregate
    {
        TAggregate GetForRead(Guid id, bool doNotCache = false);

        TAggregate[] GetManyForRead(Guid[] ids, bool doNotCache = false);

        TAggregate GetForWrite(Guid id, IUnitOfWork unitOfWork);

        void Add(TAggregate aggregate, IUnitOfWork unitOfWork);

        bool Delete(Guid id, IUnitOfWork unitOfWork);

        bool Contains(Guid id);
    }
}
