/*
 * Defines what stored entities must offer: a settable Guid Id and a read-only removal flag changed
 * through SetIsRemoved. Also defines the add, remove, update, lookup and delete operations of a
 * data context, keyed by Guid.
 */
using System;

namespace Storage.Interfaces
{
    public interface IStorageEntity : IIdentifyable, IRemovable
    {
    }

    public interface IDataContext<T>
    {
        void Add(T data);
        void AddMany(System.Collections.Generic.IEnumerable<T> items);
        void Remove(Guid id);
        void Update(Guid id, T data);
        T Get(Guid id);
        T[] GetMany(Guid[] ids);
        T[] GetAll();
        void Delete(Guid id);
    }

    public interface IIdentifyable
    {
        Guid Id { get; set; }
    }

    public interface IRemovable
    {
        bool IsRemoved { get;  }
        void SetIsRemoved(bool removed);
    }
}
