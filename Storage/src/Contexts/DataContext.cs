/*
 * Stores and reads entities of one type in a LiteDB collection named after the plural of the
 * type's name, and matches records by their Guid Id. Every public method opens a fresh database
 * through DbFactory inside one process-wide lock, does its work, commits if it writes, and
 * disposes the database, so no connection outlives a call. Remove only sets the entity's removal
 * flag and saves it, while Delete erases the record. Update copies property values onto the stored
 * record by reflection.
 */
using LiteDB;
using Storage.Factories;
using Storage.Interfaces;
using Storage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Storage.Contexts
{
    /// <summary>
    /// The lock sits in a non-generic class because a static field inside DataContext&lt;T&gt;
    /// would give each T its own lock, letting different entity types open the database at once.
    /// </summary>
    internal static class DataContextLockContainer
    {
        internal static readonly object DataContextLock = new object();
    }

    public class DataContext<T> : IDataContext<T> where T : IStorageEntity
    {
        private static void ExecuteWithDbInLock(Action<LiteDatabase> actionToPerform)
        {
            lock (DataContextLockContainer.DataContextLock)
            {
                var dbFactory = new DbFactory();
                using(var db = dbFactory.Database)
                {
                    actionToPerform.Invoke(db);
                }
            }
        }

        /// <summary>
        /// The delegate's value is computed before the database is disposed, but it is handed back
        /// afterwards, so queries must be fully read inside the delegate, as the ToArray calls
        /// below do.
        /// </summary>
        private static TResult ExecuteWithDbInLock<TResult>(Func<LiteDatabase, TResult> actionToPerform)
        {
            lock (DataContextLockContainer.DataContextLock)
            {
                var dbFactory = new DbFactory();
                using (var db = dbFactory.Database)
                {
                    return actionToPerform.Invoke(db);
                }
            }
        }

        public void Add(T data)
        {
            ExecuteWithDbInLock(db => 
            {
                db.GetCollection<T>().Insert(data);
                db.SaveChanges();
            });
        }

        public void AddMany(IEnumerable<T> items)
        {
            ExecuteWithDbInLock(db => 
            {
                db.GetCollection<T>().InsertBulk(items);
                db.SaveChanges();
            });
        }

        public T Get(Guid id)
        {
            return ExecuteWithDbInLock(db =>
            {
                return db.GetCollection<T>().FindOne(i => ((IIdentifyable)i).Id == id);
            });
        }

        public T[] GetAll()
        {
            return ExecuteWithDbInLock(db =>
            {
                return db.GetCollection<T>().Query().ToArray();
            });
        }

        public T[] GetMany(Guid[] ids)
        {
            return ExecuteWithDbInLock(db =>
            {
                return db.GetCollection<T>().Query().Where(i => ids.Contains(((IIdentifyable)i).Id)).ToArray();
            });
        }

        public void Remove(Guid id)
        {
            ExecuteWithDbInLock(db =>
            {
                var collection = db.GetCollection<T>();
                var item = collection.FindOne(i => ((IIdentifyable)i).Id == id);

                // An unknown id is ignored rather than reported.
                if (item is null)
                { 
                    return;
                }

                item.SetIsRemoved(true);
                collection.Update(item);
                db.SaveChanges();
            });
        }

        public void Update(Guid id, T data)
        {
            ExecuteWithDbInLock(db =>
            {
                var collection = db.GetCollection<T>();
                var item = collection.FindOne(i => ((IIdentifyable)i).Id == id);

                // Properties are matched by name on the runtime types, so a property of data with
                // no writable property of the same name on the stored item is skipped. IsRemoved
                // is never copied, so an update does not undo a Remove.
                foreach (var property in data.GetType().GetProperties())
                {
                    if (property.Name == nameof(StorageEntity.IsRemoved))
                        continue;

                    foreach (var innerProperty in item.GetType().GetProperties())
                    {
                        if (innerProperty.Name != property.Name)
                            continue;

                        if (innerProperty.CanWrite == false)
                            continue;

                        innerProperty.SetValue(item, property.GetValue(data));
                        break;
                    }
                }

                collection.Update(item);
                db.SaveChanges();
            });
        }

        public void Delete(Guid id)
        {
            ExecuteWithDbInLock(db =>
            {
                var collection = db.GetCollection<T>();
                // Unlike Remove, this erases the stored document instead of flagging it.
                collection.Delete(id);
                db.SaveChanges();
            });
        }
    }

}
