using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain
{
    /// <summary>
    /// This is a disposable document session. Load returns null for a missing id, and LoadMany puts
    /// null in the matching array slot. Add and BulkAdd overwrite existing documents, while Update
    /// and Delete return false when the document is missing. Disposing the object returned by
    /// BeginTransaction rolls back unless CommitTransaction was called first, so CommitTransaction
    /// has to be called before that disposal.
    /// </summary>
    public interface ISession : IDisposable
    {
        /// <summary>
        /// Determines if if the specified type and id exist in the data store.
        /// </summary>
        bool Exists(Type type, Guid id);

        /// <summary>
        /// Determines if if the specified type and id exist in the data store.
        /// </summary>
        bool Exists<T>(Guid id);

        /// <summary>
        /// Loads the item with the specified id, or returns null if it doesn't exist.
        /// </summary>
        /// <param name="type">type of the document</param>
        Object Load(Guid id, Type type);

        /// <summary>
        /// Loads the items, or null for non existant items in the array
        /// </summary>
        /// <param name="type">type of the documents</param>
        Object[] LoadMany(Guid[] ids, Type type);

        /// <summary>
        /// Loads the item with the specified id, or returns null if it doesn't exist.
        /// </summary>
        /// <typeparam name="T">the type of the entity</typeparam>
        T Load<T>(Guid id) where T : class;

        /// <summary>
        /// Loads the items, or null for non existant items in the array
        /// </summary>
        /// <typeparam name="T">the type of the entity</typeparam>
        T[] LoadMany<T>(Guid[] ids) where T : class;

        /// <summary>
        /// Returns all items of the type
        /// </summary>
        T[] LoadAll<T>();

        /// <summary>
        /// Begins a transaction. To commit the transactions, use CommitTransaction.
        /// </summary>
        /// <returns>An <see cref="IDisposable"/> that when disposed, will dispose of the current transaction. 
        /// Does *NOT*, however, automatically commit the 
        /// transaction or changes that have been made (although it will rollback the transaction).
        /// </returns>
        IDisposable BeginTransaction();

        /// <summary>
        /// Attempts to commit the transaction
        /// </summary>
        void CommitTransaction();

        /// <summary>
        /// Adds the item to the data store, overwriting any existing object
        /// </summary>
        /// <param name="document">A single document</param>
        void Add<T>(T document) where T : IIdentifiable;

        /// <summary>
        /// Adds an array of documents to the data store, overwriting any existing objects
        /// </summary>
        /// <param name="documents">A single document array</param>
        void BulkAdd<T>(T[] documents) where T : IIdentifiable;

        /// <summary>
        /// Updates the item specified in the datastore. 
        /// </summary>
        /// <param name="document">A single document</param>
        /// <returns>A boolean indicating if the document was updated. If false, the document either does not exist or there has been an issue</returns>
        bool Update<T>(T document) where T : IIdentifiable;

        /// <summary>
        /// Updates the items specified in the datastore. 
        /// </summary>
        /// <param name="documents">An array of documents</param>
        /// <returns>A boolean indicating if the documents were updated. If false, one or more documents does not exist or there has been an issue</returns>
        bool BulkUpdate<T>(T[] documents) where T : IIdentifiable;

        /// <summary>
        /// Deletes the document from the data store.
        /// </summary>
        /// <param name="document">A single document</param>
        /// <returns>A boolean indicating if the document was deleted. If false, the document does not exist or there has been an issue</returns>
        bool Delete<T>(T document) where T : IIdentifiable;

        /// <summary>
        /// Deletes the documents from the data store.
        /// </summary>
        /// <param name="documents">A single document array</param>
        /// <returns>A boolean indicating if all of the documents were deleted. If false, one or more documents does not exist or there has been an issue</returns>
        bool BulkDelete<T>(T[] documents) where T : IIdentifiable;

        /// <summary>
        /// Deletes the document from the data store.
        /// </summary>
        /// <param name="id">The id of the document to delete</param>
        /// <param name="type">type of the document</param>
        bool Delete(Guid id, Type type);

        /// <summary>
        /// Deletes the documents from the data store.
        /// </summary>
        /// <param name="ids">The ids of the documents to delete</param>
        /// <returns>A boolean indicating if all of the documents were deleted. If false, one or more documents does not exist or there has been an issue</returns>
        bool BulkDelete(Guid[] ids, Type type);
    }
}
