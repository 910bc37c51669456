/*
 * Stores and reads protobuf-serialized documents in the "Documents" table of an ESENT database,
 * finding each row by a string key built from a type and a Guid through the "ByKey" index. Every
 * public operation opens the database on the session created in the constructor, runs a delegate
 * against it and closes it again. Reads go through OpenDatabaseReadOnly without a transaction.
 * Writes go through OpenDatabase, which commits when the delegate returns true and rolls back when
 * it returns false. Persist puts adds, updates and deletes in one such transaction, so an update
 * or delete that misses its key undoes the whole batch. Column ids come from a static cache that
 * every instance shares.
 */
using Microsoft.Isam.Esent.Interop;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <summary>
    /// Implements ISession over one ESENT session, which stays open, with the database attached,
    /// until Dispose.
    /// </summary>
    public class EsentSession : ISession
    {
        /// <summary>
        /// Database file name, used both to attach in the constructor and to open on every
        /// operation.
        /// </summary>
        private readonly string _database;
        /// <summary>
        /// Every cursor, update and transaction below runs on this one session.
        /// </summary>
        private readonly Session _session;
        /// <summary>
        /// Static, so it is filled by the first GetColumnDictionary call in the process and reused
        /// by every instance and every table after that.
        /// </summary>
        private static IDictionary<string, JET_COLUMNID> _columnDictionaryCache;

        // We need a field to detect redundant calls to Dispose().
        // Boolean flags are atomic and thus thread-safe.
        private bool _disposed;

        // We need a field to track the explicitly started transaction.
        private Transaction _transaction;



        // C'tor must be called to attach to database
        public EsentSession(EsentStore store, string database)
        {
            // The database is attached once here; the JetOpenDatabase calls in OpenDatabase and
            // OpenDatabaseReadOnly need this attachment first.
            _database = database;

            // Open session - cursors will be connected to this session
            _session = store.OpenSession();

            // Attach database
            Api.JetAttachDatabase(_session, _database, AttachDatabaseGrbit.None);

        }

        #region ISession Implementation

        /// <summary>
        /// Answers with an exact-match seek on the key index, so no row data is read or
        /// deserialized.
        /// </summary>
        public bool Exists(Type type, Guid id)
        {
            return OpenDatabaseReadOnly(dbid =>
            {

                // Built by the same helper as the write methods, so a lookup finds rows that Add
                // stored for the same type and id.
                var keyValue = DocumentOperations.GetDocumentKey(type, id);

                using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.ReadOnly))
                {
                    // MakeKey builds a key for the current index, so the index has to be selected
                    // before the key is made.
                    Api.JetSetCurrentIndex(_session, table, "ByKey");

                    // Find document key
                    Api.MakeKey(_session, table, keyValue, Encoding.Unicode, MakeKeyGrbit.NewKey);

                    // Exists
                    return Api.TrySeek(_session, table, SeekGrbit.SeekEQ);
                }
            });
        }

        public bool Exists<T>(Guid id)
        {
            return Exists(typeof(T), id);
        }

        /// <summary>
        /// Returns null when no row has the key; otherwise it deserializes the Data column into the
        /// requested type.
        /// </summary>
        public object Load(System.Guid id, Type type)
        {
            return OpenDatabaseReadOnly(dbid =>
            {
                var keyValue = DocumentOperations.GetDocumentKey(type, id);

                using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.ReadOnly))
                {
                    Api.JetSetCurrentIndex(_session, table, "ByKey");

                    // Find document key
                    Api.MakeKey(_session, table, keyValue, Encoding.Unicode, MakeKeyGrbit.NewKey);

                    // Find document is exists
                    if (Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                    {
                        // The column ids come from the shared cache, so only the first call of the
                        // process reads them from the table.
                        var columnDictionary = GetColumnDictionary(table);

                        // Retreive data from Data field
                        var data = Api.RetrieveColumn(_session, table, columnDictionary["Data"]);

                        // De-serialize document
                        return SerializationHelper.ProtoDeserialize(type, data);

                    }
                }

                // Reached only when the seek misses; the table cursor has already been closed by
                // the using block.
                return null;
            });
        }

        /// <summary>
        /// Reads one column from the first row of any table. An empty table yields default(T),
        /// which is null for string and DateTime.MinValue for DateTime. Only string and DateTime
        /// are mapped, and an unmapped T throws only when the table has a row, because the empty
        /// check runs first.
        /// </summary>
        public T LoadColumnValue<T>(string tableName, string columnName)
        {
            return OpenDatabaseReadOnly(dbid =>
            {
                T result;

                using (var table = new Table(_session, dbid, tableName, OpenTableGrbit.ReadOnly))
                {
                    

                    if (!Api.TryMoveFirst(_session, table))
                    {
                        result = default(T);
                        return result;
                    }

                    // Looked up directly rather than through the cache, because this method can be
                    // called on tables other than Documents.
                    var columnId = Api.GetTableColumnid(_session, table, columnName);

                    var returnType = typeof (T); 
                    // The double cast through object is needed because C# does not convert a
                    // string or DateTime to an open generic T directly.
                    if (returnType == typeof (string))
                        result = (T) ((object)Api.RetrieveColumnAsString(_session, table, columnId, Encoding.Unicode));

                    else if (returnType == typeof(DateTime))
                        result = (T) ((object)Api.RetrieveColumnAsDateTime(_session, table, columnId));
                    else
                    {
                        throw new NotSupportedException($"LoadColumnValue - No mapping for Return Type {returnType} exists yet.");
                    }
                            
                    return result;
                }
            });
        }

        /// <summary>
        /// Returns the cached dictionary when one exists. Otherwise it reads the column ids of the
        /// given table and stores them, so later calls ignore their table argument.
        /// </summary>
        private IDictionary<string, JET_COLUMNID> GetColumnDictionary(Table table)
        {
            return _columnDictionaryCache ?? (_columnDictionaryCache = Api.GetColumnDictionary(_session, table));
        }

        /// <summary>
        /// Uses one cursor for all ids and skips ids that have no row, so the result can be shorter
        /// than the input and its positions may not match. For ids [a, b, c] with b missing, the
        /// result is [docA, docC].
        /// </summary>
        public object[] LoadMany(Guid[] ids, Type type)
        {
            return OpenDatabaseReadOnly(dbid =>
            {
                var result = new List<object>();

                using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.ReadOnly))
                {
                    foreach (var id in ids)
                    {
                        // Create key
                        var keyValue = DocumentOperations.GetDocumentKey(type, id);

                        // Selecting the index again on each pass keeps the cursor on "ByKey"
                        // before the key is made.
                        Api.JetSetCurrentIndex(_session, table, "ByKey");

                        // Find document key
                        Api.MakeKey(_session, table, keyValue, Encoding.Unicode, MakeKeyGrbit.NewKey);

                        // Find document is exists
                        if (Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                        {
                            var columnDictionary = GetColumnDictionary(table);

                            // Retreive data from Data field
                            var data = Api.RetrieveColumn(_session, table, columnDictionary["Data"]);

                            // De-serialize document
                            result.Add(SerializationHelper.ProtoDeserialize(type, data));
                        }
                    }

                    return result.ToArray();
                }
            });
        }

        public T Load<T>(System.Guid id) where T : class
        {
            return (T)Load(id, typeof(T));
        }

        public T[] LoadMany<T>(System.Guid[] ids) where T : class
        {
            // Cast<T> throws InvalidCastException if any deserialized object is not a T.
            return LoadMany(ids, typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>
        /// Scans every row of Documents in table order rather than seeking, and keeps the rows
        /// whose key starts with the simple type name and a slash. The text after the prefix is
        /// parsed as a Guid, and new Guid throws FormatException when that text is not one.
        /// </summary>
        public Guid[] GetIds<T>()
        {
            return OpenDatabaseReadOnly(dbid =>
            {
                var result = new List<Guid>();
                // Type.Name has no namespace, so two types with the same simple name share a
                // prefix and return each other's ids.
                var prefix = typeof(T).Name + "/"; 

                using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.Sequential | OpenTableGrbit.ReadOnly))
                {

                    var columnDictionary = GetColumnDictionary(table);

                    // Needed because the do-while reads the current row before it moves; an empty
                    // table returns an empty array.
                    if (!Api.TryMoveFirst(_session, table))
                    {
                        return result.ToArray();
                    }

                    do
                    {
                        var key = Api.RetrieveColumnAsString(_session, table, columnDictionary["Key"], Encoding.Unicode);

                        if (key.StartsWith(prefix))
                        {
                            // Replace removes every occurrence of the prefix, not only the leading
                            // one, before the rest is parsed.
                            result.Add(new Guid(key.Replace(prefix, string.Empty)));
                        }

                    } while (Api.TryMoveNext(_session, table));

                    return result.ToArray();
                }

            });

        }

        /// <summary>
        /// Same scan as GetIds&lt;T&gt;, with the type given at run time.
        /// </summary>
        public Guid[] GetIds(Type type)
        {
            return OpenDatabaseReadOnly(dbid =>
            {
                var result = new List<Guid>();
                var prefix = type.Name + "/";

                using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.Sequential | OpenTableGrbit.ReadOnly))
                {

                    var columnDictionary = GetColumnDictionary(table);

                    if (!Api.TryMoveFirst(_session, table))
                    {
                        return result.ToArray();
                    }

                    do
                    {
                        var key = Api.RetrieveColumnAsString(_session, table, columnDictionary["Key"], Encoding.Unicode);

                        if (key.StartsWith(prefix))
                        {
                            result.Add(new Guid(key.Replace(prefix, string.Empty)));
                        }

                    } while (Api.TryMoveNext(_session, table));

                    return result.ToArray();
                }

            });

        }

        /// <summary>
        /// Only one explicit transaction per session; a second call while the first is still open
        /// (neither committed nor disposed) throws.
        /// </summary>
        public IDisposable BeginTransaction()
        {
            if (_transaction != null && _transaction.IsInTransaction)
                throw new InvalidOperationException("A transaction has already been started.");

            // ManagedEsent's Transaction starts the transaction when it is constructed. The field
            // keeps it so that CommitTransaction can reach it later.
            _transaction = new Transaction(_session);

            // A handle that is disposed without a commit disposes the Transaction, which rolls
            // back everything done since BeginTransaction.
            return new TransactionHandle(this, _transaction);
        }

        /// <summary>
        /// Throws when no transaction is held, and that includes a second commit, because the field
        /// is cleared after the first. Clearing it also lets BeginTransaction start a new
        /// transaction.
        /// </summary>
        public void CommitTransaction()
        {
            if (_transaction == null)
                throw new InvalidOperationException("A transaction has not been started.");

            _transaction.Commit(CommitTransactionGrbit.None);
            _transaction = null;
        }

        /// <summary>
        /// The caller's end of an explicit transaction. Dispose disposes the transaction, which
        /// rolls back any work that was not committed. It clears the owner's field only when that
        /// field still holds this transaction, so a stale handle cannot clear a newer one.
        /// </summary>
        private sealed class TransactionHandle : IDisposable
        {
            private readonly EsentSession _owner;
            private readonly Transaction _transaction;

            public TransactionHandle(EsentSession owner, Transaction transaction)
            {
                _owner = owner;
                _transaction = transaction;
            }

            public void Dispose()
            {
                _transaction.Dispose();
                if (ReferenceEquals(_owner._transaction, _transaction))
                    _owner._transaction = null;
            }
        }

        #endregion

        /// <summary>
        /// Inserts one row with no lookup first. The result always reports success when no
        /// exception is thrown, because the delegate returns true and the bool from OpenDatabase is
        /// not used.
        /// </summary>
        public IEsentOperationResult Add<T>(T document)
            where T : IIdentifiable
        {

            // Captured by the lambda; after the insert it holds the serialized size in bytes.
            long dataPersisted = 0;

            OpenDatabase(dbid =>
            {
                // Create key
                var keyValue = DocumentOperations.GetDocumentKey(document);

                // Create document table
                using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.Updatable))
                {
                    // Get columns of document table
                    var columnDictionary = GetColumnDictionary(table);

                    // Insert record
                    using (var update = new Update(_session, table, JET_prep.Insert))
                    {
                        // Add key to Key field
                        Api.SetColumn(_session, table, columnDictionary["Key"], keyValue, Encoding.Unicode);

                        // Serialze document
                        var buffer = SerializationHelper.ProtoSerialize(document);
                        Api.SetColumn(_session, table, columnDictionary["Data"], buffer);
                        // Counts the protobuf bytes only, not the key or any storage overhead.
                        dataPersisted += buffer.Length;

                        // Save
                        update.Save();

                    }

                }

                return true;
            });

            return new EsentOperationResult(true, dataPersisted);
        }




        /// <summary>
        /// Changes only a row that already exists. A missing key makes the delegate return false,
        /// so nothing is written, the result reports false and 0 bytes.
        /// </summary>
        public IEsentOperationResult Update<T>(T document)
            where T : IIdentifiable
        {
            long dataPersisted = 0;


            // C# evaluates arguments left to right, so OpenDatabase finishes and fills
            // dataPersisted before dataPersisted is read as the second argument.
            return new EsentOperationResult( OpenDatabase(
                    dbid =>
                    {
                        // Create key
                        var keyValue = DocumentOperations.GetDocumentKey(document);

                        // Create document table
                        using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.Updatable))
                        {
                            // Get columns of document table
                            var columnDictionary = GetColumnDictionary(table);

                            // Update 
                            // Open cursor at this record, prepare it for updating

                            Api.JetSetCurrentIndex(_session, table, "ByKey");

                            // Find document key
                            Api.MakeKey(_session, table, keyValue, Encoding.Unicode, MakeKeyGrbit.NewKey);

                            // If not found - ignore
                            if (!Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                            {
                                // False makes OpenDatabase roll back its transaction instead of
                                // committing.
                                return false;
                            }

                            // JET_prep.Replace edits the row that the seek just placed the cursor
                            // on.
                            using (var update = new Update(_session, table, JET_prep.Replace))
                            {
                                // Set key
                                Api.SetColumn(_session, table, columnDictionary["Key"], keyValue, Encoding.Unicode);

                                // Serialze document
                                var buffer = SerializationHelper.ProtoSerialize(document);
                                Api.SetColumn(_session, table, columnDictionary["Data"], buffer);
                                dataPersisted += buffer.Length;

                                // Save
                                update.Save();

                            }

                        }

                        return true;

                    }),
                    dataPersisted);

        }


        /// <summary>
        /// Builds the key from typeof(T), the static type, so a derived object passed as a base
        /// type is deleted under the base type's key.
        /// </summary>
        public IEsentOperationResult Delete<T>(T document)
            where T : IIdentifiable
        {
            return Delete(document.Id, typeof (T));
        }

        /// <summary>
        /// Reports false when no row has the key, and always reports 0 bytes persisted.
        /// </summary>
        public IEsentOperationResult Delete(Guid id, Type type)
        {
            var result = OpenDatabase(
                    dbid =>
                    {
                        // Create key
                        var keyValue = DocumentOperations.GetDocumentKey(type, id);

                        // Create document table
                        using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.Updatable))
                        {
                            Api.JetSetCurrentIndex(_session, table, "ByKey");

                            // Find document key
                            Api.MakeKey(_session, table, keyValue, Encoding.Unicode, MakeKeyGrbit.NewKey);

                            // If not found - ignore
                            if (Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                            {
                                // Delete record
                                Api.JetDelete(_session, table);
                                // True makes OpenDatabase commit the deletion.
                                return true;
                            }
                        }

                        return false;
                    });
            
            return new EsentOperationResult(result, 0);
        }


        /// <summary>
        /// Runs adds, then updates, then deletes inside one transaction. Any step that returns
        /// false rolls back all of them, including the inserts that were already made. The byte
        /// total covers adds and updates only.
        /// </summary>
        public IEsentOperationResult Persist(
            IIdentifiable[] inserts, 
            IIdentifiable[] updates, 
            Dictionary<Type, Guid[]> toDeleteIdsByType )
        {

            long totalDataPersisted = 0;
          
            var ok = OpenDatabase(
                dbid =>
                {
                    // Create document table
                    using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.Updatable))
                    {
                        // Get columns of document table
                        var columnDictionary = GetColumnDictionary(table);

                        // Do ADDs
                        long dataPersistedForAdd;
                        // The out values have to be assigned before the sum below; an early return
                        // leaves totalDataPersisted at 0.
                        if (!DoAdds(inserts, table, columnDictionary, out dataPersistedForAdd))
                        {
                            return false;
                        }

                        // Do UPDATES
                        long dataPersistedForUpdates;
                        if (!DoUpdates(updates, table, columnDictionary, out dataPersistedForUpdates))
                        {
                            return false;
                        }

                        // Deletes open their own cursors from dbid instead of reusing table, but
                        // they stay inside the same transaction.
                        var result = DoDelete(toDeleteIdsByType, dbid);

                        // Set even when DoDelete has failed, so a false result can still carry the
                        // byte count from adds and updates.
                        totalDataPersisted = dataPersistedForAdd + dataPersistedForUpdates;

                        return result;
                    }
                });

            return new EsentOperationResult(ok, totalDataPersisted);
        }

        /// <summary>
        /// Deletes every id listed under each type. The first id with no row stops the loop and
        /// returns false, and the deletions already done are left for the caller's transaction to
        /// roll back. Each id opens and closes a fresh cursor.
        /// </summary>
        private bool DoDelete(Dictionary<Type, Guid[]> toDeleteIdsByType, JET_DBID dbid)
        {
          
                // Handle deletes
                foreach (var typeIdPair in toDeleteIdsByType)
                {
                    foreach (var id in typeIdPair.Value)
                    {
                        // Compute key
                        var keyValue = DocumentOperations.GetDocumentKey(typeIdPair.Key, id);

                        // Open document table
                        using (var table = new Table(_session, dbid, "Documents", OpenTableGrbit.Updatable))
                        {
                            // Set index
                            Api.JetSetCurrentIndex(_session, table, "ByKey");

                            // Find document key
                            Api.MakeKey(_session, table, keyValue, Encoding.Unicode, MakeKeyGrbit.NewKey);

                            // If not found - fail
                            if (!Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                            {
                                return false;
                            }

                            Api.JetDelete(_session, table);

                        }

                    }

                }
      
            
            return true;
        }

        /// <summary>
        /// Works on the caller's cursor. One missing key fails the whole batch. The out value sums
        /// the serialized sizes, so three documents of 100, 250 and 50 bytes give 400.
        /// </summary>
        private bool DoUpdates(IIdentifiable[] updates, Table table, IDictionary<string, JET_COLUMNID> columns, out long dataPersisted)
        {
            dataPersisted = 0;
            foreach (var document in updates)
            {
                // Create key
                var keyValue = DocumentOperations.GetDocumentKey(document);
   
                Api.JetSetCurrentIndex(_session, table, "ByKey");

                // Find document key
                Api.MakeKey(_session, table, keyValue, Encoding.Unicode, MakeKeyGrbit.NewKey);

                // If not found - fail
                if (!Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                {
                    return false;
                }

                using (var update = new Update(_session, table, JET_prep.Replace))
                {
                    // Set key
                    Api.SetColumn(_session, table, columns["Key"], keyValue, Encoding.Unicode);

                    // Serialze document
                    var buffer = SerializationHelper.ProtoSerialize(document);
                    Api.SetColumn(_session, table, columns["Data"], buffer);
                    dataPersisted += buffer.Length;

                    // Save
                    update.Save();

                }

            }

            return true;
        }

        /// <summary>
        /// Inserts each document on the caller's cursor without checking for an existing key, and
        /// sums the serialized sizes the same way as DoUpdates.
        /// </summary>
        private bool DoAdds(IIdentifiable[] inserts, Table table, IDictionary<string, JET_COLUMNID> columns, out long dataPersisted)
        {
            dataPersisted = 0;
            foreach (var document in inserts)
            {
                // Create key
                var keyValue = DocumentOperations.GetDocumentKey(document);
              
                // Insert record
                using (var update = new Update(_session, table, JET_prep.Insert))
                {
                    // Add key to Key field
                    Api.SetColumn(_session, table, columns["Key"], keyValue, Encoding.Unicode);

                    // Serialze document
                    var buffer = SerializationHelper.ProtoSerialize(document);
                    Api.SetColumn(_session, table, columns["Data"], buffer);
                    dataPersisted += buffer.Length;

                    // Save
                    update.Save();

                }

            }

            return true;
        }


        #region IDisposable members

        /// <summary>
        /// The flag makes a second call return without doing anything. The session is ended and
        /// disposed, but the database is not detached and the field holding the explicit
        /// transaction is left as it is.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
                return;

            _session.End();
            _session.Dispose();

            // Set flag to signal that disposal has completed
            _disposed = true;
        }

        #endregion

        /// <summary>
        /// Opens the database read-only, calls reader and closes the database in finally, even when
        /// reader throws. No transaction is started here.
        /// </summary>
        private T OpenDatabaseReadOnly<T>(Func<JET_DBID, T> reader)
        {
            var dbid = JET_DBID.Nil;

            try
            {
                Api.JetOpenDatabase(_session, _database, null, out dbid, OpenDatabaseGrbit.ReadOnly);
                return reader(dbid);
            }
            finally
            {
                // dbid stays Nil when JetOpenDatabase throws, so the close is skipped for a
                // database that was never opened.
                if (dbid != JET_DBID.Nil)
                {
                    Api.JetCloseDatabase(_session, dbid, CloseDatabaseGrbit.None);
                }
            }


        }

        /// <summary>
        /// Opens the database for writing and runs writer inside its own transaction. True commits
        /// and false rolls back. If writer throws, disposing the uncommitted transaction rolls it
        /// back. Inside an explicit transaction from BeginTransaction this one is nested, so its
        /// commit becomes part of the outer transaction.
        /// </summary>
        private bool OpenDatabase(Func<JET_DBID, bool> writer)
        {
            var dbid = JET_DBID.Nil;
            try
            {
                Api.JetOpenDatabase(_session, _database, null, out dbid, OpenDatabaseGrbit.None);

                // Start transaction
                using (var t = new Transaction(_session))
                {
                    // Call write logic
                    var result = writer(dbid);

                    // Commit updates
                    if (result)
                        t.Commit(CommitTransactionGrbit.None);
                    else
                        t.Rollback();

                    // Returns the writer's own verdict, so callers learn whether the work was
                    // committed or rolled back.
                    return result;
                }

            }
            finally
            {
                if (dbid != JET_DBID.Nil)
                {
                    Api.JetCloseDatabase(_session, dbid, CloseDatabaseGrbit.None);
                }
            }

        }
    }
}
