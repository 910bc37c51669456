/*
 * Declares a generic store contract for IStorageEntity types, keyed by Guid, with single and bulk
 * add, lookup by one or many ids, listing, removal and replacement.
 */
using System;
using System.Collections.Generic;
using Storage.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories.Conversations
{
    public interface ILiteDbRepository<T>
        where T : IStorageEntity
    {
        void Add(T data);

        void AddMany(IEnumerable<T> items);

        T Get(Guid id);

        T[] GetAll();

        T[] GetMany(Guid[] ids);

        void Remove(Guid id);

        void Update(Guid id, T data);
    }
}
