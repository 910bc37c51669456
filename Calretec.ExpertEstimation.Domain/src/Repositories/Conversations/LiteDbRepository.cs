using System;
using System.Collections.Generic;
using Storage.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories.Conversations
{
    /// <summary>
    /// Base of the chat repositories: each call goes to the data context of the entity type
    /// (the LiteDB file or, when the server runs in memory, the in-memory context).
    /// </summary>
    public abstract class LiteDbRepository<T> : ILiteDbRepository<T>
        where T : IStorageEntity
    {
        private readonly IDataContext<T> _dataContext;

        protected LiteDbRepository(IDataContext<T> dataContext)
        {
            _dataContext = dataContext ?? throw new ArgumentNullException(nameof(dataContext));
        }

        public void Add(T data) => _dataContext.Add(data);

        public void AddMany(IEnumerable<T> items) => _dataContext.AddMany(items);

        public T Get(Guid id) => _dataContext.Get(id);

        public T[] GetAll() => _dataContext.GetAll();

        public T[] GetMany(Guid[] ids) => _dataContext.GetMany(ids);

        public void Remove(Guid id) => _dataContext.Remove(id);

        public void Update(Guid id, T data) => _dataContext.Update(id, data);
    }
}
