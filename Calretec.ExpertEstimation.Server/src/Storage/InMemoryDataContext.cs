using System;
using System.Collections.Generic;
using System.Linq;
using Storage.Interfaces;

namespace Storage.Contexts
{
    /// <summary>
    /// The RunInMemory counterpart of DataContext: the same operations over a dictionary keyed by id,
    /// kept for the life of the container (registered as a single instance per entity type), so
    /// nothing reaches disk. Remove marks the record removed, Delete drops it, and Update copies the
    /// writable properties except the removed flag.
    /// </summary>
    public class InMemoryDataContext<T> : IDataContext<T> where T : IStorageEntity
    {
        private readonly Dictionary<Guid, T> _items = new Dictionary<Guid, T>();
        private readonly object _lock = new object();

        public void Add(T data)
        {
            lock (_lock)
            {
                _items.Add(data.Id, data);
            }
        }

        public void AddMany(IEnumerable<T> items)
        {
            lock (_lock)
            {
                foreach (var item in items)
                {
                    _items.Add(item.Id, item);
                }
            }
        }

        public void Remove(Guid id)
        {
            lock (_lock)
            {
                if (_items.TryGetValue(id, out var item))
                {
                    item.SetIsRemoved(true);
                }
            }
        }

        public void Update(Guid id, T data)
        {
            lock (_lock)
            {
                // Like DataContext, an unknown id fails rather than adding the record.
                var item = _items[id];
                if (ReferenceEquals(item, data))
                {
                    return;
                }

                foreach (var property in data.GetType().GetProperties())
                {
                    if (property.Name == nameof(IRemovable.IsRemoved))
                        continue;

                    var target = item.GetType().GetProperty(property.Name);
                    if (target == null || target.CanWrite == false)
                        continue;

                    target.SetValue(item, property.GetValue(data));
                }
            }
        }

        public T Get(Guid id)
        {
            lock (_lock)
            {
                return _items.TryGetValue(id, out var item) ? item : default(T);
            }
        }

        public T[] GetMany(Guid[] ids)
        {
            lock (_lock)
            {
                return _items.Values.Where(i => ids.Contains(i.Id)).ToArray();
            }
        }

        public T[] GetAll()
        {
            lock (_lock)
            {
                return _items.Values.ToArray();
            }
        }

        public void Delete(Guid id)
        {
            lock (_lock)
            {
                _items.Remove(id);
            }
        }
    }
}
