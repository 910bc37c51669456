using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// A session for database reads. This wraps a database session and is disposable so after using your session you should dispose it.
    /// </summary>
    public interface ISession : IDisposable
    {
        /// <summary>
        /// Tests whether a record exists without loading it, for callers that need only presence.
        /// </summary>
        bool Exists(Type type, Guid id);

        bool Exists<T>(Guid id);

        object Load(Guid id, Type type);

        /// <summary>
        /// Reads a single column value from a named table and converts it to T; the table and
        /// column names are plain strings and are not checked here.
        /// </summary>
        T LoadColumnValue<T>(string tableName, string columnName);

        object[] LoadMany(Guid[] ids, Type type);

        T Load<T>(Guid id) where T : class;

        T[] LoadMany<T>(Guid[] ids) where T : class;

        Guid[] GetIds<T>();

        Guid[] GetIds(Type type);

        /// <summary>
        /// The returned handle must be disposed; CommitTransaction must be called before it is
        /// disposed for the changes to be kept.
        /// </summary>
        IDisposable BeginTransaction();

        void CommitTransaction();

        IEsentOperationResult Add<T>(T document) where T : IIdentifiable;

        IEsentOperationResult Update<T>(T document) where T : IIdentifiable;

        IEsentOperationResult Delete<T>(T document) where T : IIdentifiable;

        IEsentOperationResult Delete(Guid id, Type type);

        /// <summary>
        /// Applies inserts, updates and deletes together in one call; deletes are grouped by type
        /// because an id alone does not name its table.
        /// </summary>
        IEsentOperationResult Persist(IIdentifiable[] inserts, IIdentifiable[] updates, System.Collections.Generic.Dictionary<Type, Guid[]> toDeleteIdsByType);
    }
}
