// Part of the ManagedEsent stand-in: one database file. The file is a LiteDB database (with its
// write-ahead log "name-log.ext" beside it while open) holding a catalog of tables (columns,
// indexes), one collection of row documents per table, and a LiteDB file storage for long values
// over 1 KB. Committed rows (without their large long values) are also held in memory with the maps
// of the unique indexes. A file is opened once per process and shared by every instance that
// attaches it; it is closed when the last one detaches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LiteDB;

namespace Microsoft.Isam.Esent.Interop.Engine
{
    /// <summary>
    /// A change that a transaction makes to one row: the row as it will be (null when deleted), and
    /// the committed version it was made from (-1 for a row inserted by the transaction).
    /// </summary>
    internal sealed class RowChange
    {
        public Row NewRow;
        public long BaseVersion;
    }

    internal sealed class DatabaseFile
    {
        private const int InlineLongValueLimit = 1024;
        private const string MetaCollection = "esent_meta";
        private const string CatalogCollection = "esent_tables";
        private const string LongValueFiles = "esent_lvfiles";
        private const string LongValueChunks = "esent_lvchunks";

        private static readonly object RegistryLock = new object();
        private static readonly Dictionary<string, DatabaseFile> Registry = new Dictionary<string, DatabaseFile>(StringComparer.Ordinal);

        private readonly LiteFile _file;
        private readonly LiteDatabase _db;
        private readonly ILiteStorage<string> _storage;
        private readonly Dictionary<string, TableData> _tables = new Dictionary<string, TableData>(StringComparer.OrdinalIgnoreCase);
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private long _lastRowId;
        private long _lastVersion;
        private int _lastTableNumber;
        private int _references;

        /// <summary>
        /// LiteDB 5.0.21 keeps the constructors it makes in a static dictionary that it reads without a
        /// lock, so the first long-value reads of a process on two threads (two imports at once) could
        /// meet it while the file-info type's constructor was being added, and fail. That constructor
        /// is made here, once, before any file is open.
        /// </summary>
        static DatabaseFile()
        {
            BsonMapper.Global.ToObject<LiteFileInfo<string>>(new BsonDocument());
        }

        private DatabaseFile(string path, LiteFile file)
        {
            Path = path;
            _file = file;
            _db = file.Db;
            _storage = _db.GetStorage<string>(LongValueFiles, LongValueChunks);
        }

        public string Path { get; }

        public static string FullPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new EsentErrorException("No database path was given", JET_err.InvalidParameter);
            }
            return System.IO.Path.GetFullPath(path);
        }

        /// <summary>
        /// Creates a new, empty database file and returns it attached once.
        /// </summary>
        public static DatabaseFile Create(string path, bool createDirectory)
        {
            var fullPath = FullPath(path);
            lock (RegistryLock)
            {
                if (Registry.ContainsKey(fullPath) || File.Exists(fullPath))
                {
                    throw new EsentErrorException($"The database '{fullPath}' already exists", JET_err.DatabaseDuplicate);
                }

                var directory = System.IO.Path.GetDirectoryName(fullPath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    if (!createDirectory)
                    {
                        throw new EsentErrorException($"The folder '{directory}' does not exist", JET_err.FileNotFound);
                    }
                    Directory.CreateDirectory(directory);
                }

                var lite = OpenLite(fullPath, true);
                try
                {
                    lite.Db.GetCollection(MetaCollection).Insert(new BsonDocument { ["_id"] = "database", ["format"] = 1 });
                }
                catch
                {
                    lite.Dispose();
                    throw;
                }

                var file = new DatabaseFile(fullPath, lite) { _references = 1 };
                Registry.Add(fullPath, file);
                return file;
            }
        }

        /// <summary>
        /// Opens an existing database file, or takes one more reference on it when it is open.
        /// Duplicate keys found in a unique index while loading mean the index is corrupt: that
        /// fails unless deleteCorruptIndexes, which rebuilds the index keeping the first row.
        /// </summary>
        public static DatabaseFile Attach(string path, bool deleteCorruptIndexes)
        {
            var fullPath = FullPath(path);
            lock (RegistryLock)
            {
                if (Registry.TryGetValue(fullPath, out var open))
                {
                    open._references++;
                    return open;
                }

                if (!File.Exists(fullPath))
                {
                    throw new EsentErrorException($"The database '{fullPath}' does not exist", JET_err.FileNotFound);
                }

                LiteFile lite;
                try
                {
                    lite = OpenLite(fullPath, false);
                }
                catch (Exception ex)
                {
                    throw new EsentErrorException($"The database '{fullPath}' cannot be read: {ex.Message}", JET_err.DatabaseCorrupted);
                }

                var file = new DatabaseFile(fullPath, lite);
                try
                {
                    file.Load(deleteCorruptIndexes);
                }
                catch (EsentErrorException)
                {
                    lite.Dispose();
                    throw;
                }
                catch (Exception ex)
                {
                    lite.Dispose();
                    throw new EsentErrorException($"The database '{fullPath}' cannot be read: {ex.Message}", JET_err.DatabaseCorrupted);
                }

                file._references = 1;
                Registry.Add(fullPath, file);
                return file;
            }
        }

        public void Release()
        {
            lock (RegistryLock)
            {
                _references--;
                if (_references > 0)
                {
                    return;
                }

                Registry.Remove(Path);
                _file.Dispose();
            }
        }

        /// <summary>
        /// Opens the LiteDB database over streams the stand-in opens itself: the data file and, beside
        /// it, the write-ahead log ("name-log.ext"). LiteDB 5.0's own file handling fails under Mono
        /// when it checkpoints its log; over given streams it does not.
        /// </summary>
        private static LiteFile OpenLite(string fullPath, bool createNew)
        {
            var directory = System.IO.Path.GetDirectoryName(fullPath) ?? string.Empty;
            var logPath = System.IO.Path.Combine(directory,
                System.IO.Path.GetFileNameWithoutExtension(fullPath) + "-log" + System.IO.Path.GetExtension(fullPath));

            var data = new FileStream(fullPath, createNew ? FileMode.CreateNew : FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            FileStream log = null;
            try
            {
                log = new FileStream(logPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                return new LiteFile(new LiteDatabase(data, null, log), data, log, logPath);
            }
            catch
            {
                log?.Dispose();
                data.Dispose();
                throw;
            }
        }

        private sealed class LiteFile : IDisposable
        {
            private readonly FileStream _data;
            private readonly FileStream _log;
            private readonly string _logPath;

            public LiteFile(LiteDatabase db, FileStream data, FileStream log, string logPath)
            {
                Db = db;
                _data = data;
                _log = log;
                _logPath = logPath;
            }

            public LiteDatabase Db { get; }

            public void Dispose()
            {
                try
                {
                    Db.Dispose();
                }
                finally
                {
                    var logIsEmpty = _log.Length == 0;
                    _log.Dispose();
                    _data.Dispose();
                    if (logIsEmpty)
                    {
                        File.Delete(_logPath);
                    }
                }
            }
        }

        private void Load(bool deleteCorruptIndexes)
        {
            if (_db.GetCollection(MetaCollection).FindById("database") == null)
            {
                throw new EsentErrorException($"'{Path}' is not a database of this engine", JET_err.DatabaseCorrupted);
            }

            foreach (var document in _db.GetCollection(CatalogCollection).FindAll())
            {
                var table = ReadCatalog(document);
                _tables.Add(table.Name, table);
                _lastTableNumber = Math.Max(_lastTableNumber, table.Number);

                var autoIncrement = table.Columns.FirstOrDefault(c => c.AutoIncrement && c.Type == JET_coltyp.Long);
                foreach (var rowDocument in _db.GetCollection(table.CollectionName).FindAll())
                {
                    var row = ReadRow(rowDocument);
                    table.Rows.Add(row.RowId, row);
                    _lastRowId = Math.Max(_lastRowId, row.RowId);
                    _lastVersion = Math.Max(_lastVersion, row.Version);

                    var counter = autoIncrement == null ? null : row.Get(autoIncrement.Id)?.Bytes;
                    if (counter != null && counter.Length == 4)
                    {
                        table.SeenAutoIncrement(BitConverter.ToInt32(counter, 0));
                    }
                }

                foreach (var index in table.Indexes.Where(i => i.IsUnique))
                {
                    table.UniqueMaps[index] = BuildUniqueMap(table, index, !deleteCorruptIndexes);
                }
            }
        }

        private Dictionary<string, long> BuildUniqueMap(TableData table, IndexDef index, bool failOnDuplicate)
        {
            var map = new Dictionary<string, long>(StringComparer.Ordinal);
            foreach (var row in table.Rows.Values.OrderBy(r => r.RowId))
            {
                var key = KeyOf(table, index, row);
                if (KeyCodec.AllNull(key))
                {
                    continue;
                }

                var hash = KeyCodec.HashOf(key);
                if (map.ContainsKey(hash))
                {
                    if (failOnDuplicate)
                    {
                        throw new EsentErrorException(
                            $"Index '{index.Name}' of table '{table.Name}' holds a duplicate key", JET_err.SecondaryIndexCorrupted);
                    }
                    continue;
                }
                map.Add(hash, row.RowId);
            }
            return map;
        }

        public long NextRowId() => Interlocked.Increment(ref _lastRowId);

        public int NextTableNumber() => Interlocked.Increment(ref _lastTableNumber);

        public TableData FindTable(string name)
        {
            _lock.EnterReadLock();
            try
            {
                return _tables.TryGetValue(name, out var table) ? table : null;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        public Row GetCommittedRow(TableData table, long rowId)
        {
            _lock.EnterReadLock();
            try
            {
                return table.Rows.TryGetValue(rowId, out var row) ? row : null;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        public List<Row> GetCommittedRows(TableData table)
        {
            _lock.EnterReadLock();
            try
            {
                return table.Rows.Values.ToList();
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        public long? LookupCommitted(TableData table, IndexDef index, string hash)
        {
            _lock.EnterReadLock();
            try
            {
                return table.UniqueMaps.TryGetValue(index, out var map) && map.TryGetValue(hash, out var rowId)
                    ? rowId
                    : (long?)null;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Reads a stored long value, or null when it is no longer stored (a later commit replaced it).
        /// </summary>
        public byte[] ReadLongValue(string storageId)
        {
            _lock.EnterReadLock();
            try
            {
                var info = _storage.FindById(storageId);
                if (info == null)
                {
                    return null;
                }

                using (var source = info.OpenRead())
                using (var target = new MemoryStream())
                {
                    source.CopyTo(target);
                    return target.ToArray();
                }
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// The bytes of a column of a row, reading a stored long value where needed.
        /// </summary>
        public byte[] ValueBytes(TableData table, Row row, uint columnId)
        {
            var value = row.Get(columnId);
            if (value == null)
            {
                return null;
            }
            if (value.Bytes != null)
            {
                return value.Bytes;
            }

            var bytes = ReadLongValue(value.StorageId);
            if (bytes != null)
            {
                return bytes;
            }

            // Replaced by a commit since this row was read: give the value as it is now.
            var current = GetCommittedRow(table, row.RowId);
            if (current == null || ReferenceEquals(current, row))
            {
                throw new EsentErrorException("The record was changed by another session", JET_err.WriteConflict);
            }
            return ValueBytes(table, current, columnId);
        }

        public byte[][] KeyOf(TableData table, IndexDef index, Row row) =>
            KeyCodec.KeyOf(index, column => ValueBytes(table, row, column.Id));

        /// <summary>
        /// Makes a transaction's changes durable: checks that no other session changed the same rows
        /// or took the same unique keys since, writes everything in one LiteDB transaction, then
        /// updates the committed state in memory.
        /// </summary>
        public void Commit(IList<TableData> createdTables, IDictionary<TableData, Dictionary<long, RowChange>> changes)
        {
            _lock.EnterWriteLock();
            try
            {
                // A duplicate table name is found here only when the creating transaction commits,
                // unlike ESENT, where JetCreateTable fails at once with JET_errTableDuplicate when
                // the name is already in use.
                foreach (var table in createdTables)
                {
                    if (_tables.ContainsKey(table.Name))
                    {
                        throw new EsentErrorException($"Table '{table.Name}' already exists", JET_err.TableDuplicate);
                    }
                }

                foreach (var tableChanges in changes)
                {
                    var table = tableChanges.Key;
                    foreach (var change in tableChanges.Value)
                    {
                        table.Rows.TryGetValue(change.Key, out var current);
                        // A write conflict is found only at commit: a base version that is not the
                        // committed one, or an insert whose row id is now taken, fails the whole
                        // commit. ESENT instead returns JET_errWriteConflict when a session tries
                        // to update or delete a record that another session has already changed.
                        if (change.Value.BaseVersion > 0
                            ? current == null || current.Version != change.Value.BaseVersion
                            : current != null)
                        {
                            throw new EsentErrorException(
                                $"A record of table '{table.Name}' was changed by another session", JET_err.WriteConflict);
                        }
                    }

                    // Unique keys are checked only against committed rows and only at commit,
                    // unlike ESENT, which reports JET_errKeyDuplicate from the update that inserts
                    // or changes the record.
                    CheckUniqueAgainstCommitted(table, tableChanges.Value);
                }

                var version = _lastVersion + 1;
                var plans = new List<Tuple<TableData, long, Row, Row>>();
                var uploads = new List<KeyValuePair<string, byte[]>>();
                var obsolete = new List<string>();

                foreach (var tableChanges in changes)
                {
                    var table = tableChanges.Key;
                    foreach (var change in tableChanges.Value)
                    {
                        table.Rows.TryGetValue(change.Key, out var oldRow);
                        Row finalRow = null;
                        if (change.Value.NewRow != null)
                        {
                            var values = new Dictionary<uint, ColumnValue>();
                            foreach (var value in change.Value.NewRow.Values)
                            {
                                var column = table.GetColumn(value.Key);
                                if (value.Value.Bytes != null && column.IsLong && value.Value.Bytes.Length > InlineLongValueLimit)
                                {
                                    var storageId = $"{table.Number}/{change.Key}/{value.Key}/{version}";
                                    uploads.Add(new KeyValuePair<string, byte[]>(storageId, value.Value.Bytes));
                                    values[value.Key] = new ColumnValue(storageId);
                                }
                                else
                                {
                                    values[value.Key] = value.Value;
                                }
                            }
                            finalRow = new Row(change.Key, version, values);
                        }

                        if (oldRow != null)
                        {
                            var kept = finalRow == null
                                ? new HashSet<string>()
                                : new HashSet<string>(finalRow.Values.Values.Where(v => v.StorageId != null).Select(v => v.StorageId));
                            obsolete.AddRange(oldRow.Values.Values
                                .Where(v => v.StorageId != null && !kept.Contains(v.StorageId))
                                .Select(v => v.StorageId));
                        }

                        plans.Add(Tuple.Create(table, change.Key, oldRow, finalRow));
                    }
                }

                _db.BeginTrans();
                try
                {
                    foreach (var table in createdTables)
                    {
                        SaveCatalog(table);
                    }

                    foreach (var plan in plans)
                    {
                        var collection = _db.GetCollection(plan.Item1.CollectionName);
                        if (plan.Item4 == null)
                        {
                            collection.Delete(new BsonValue(plan.Item2));
                        }
                        else
                        {
                            collection.Upsert(WriteRow(plan.Item4));
                        }
                    }

                    foreach (var upload in uploads)
                    {
                        using (var stream = new MemoryStream(upload.Value, false))
                        {
                            _storage.Upload(upload.Key, "value", stream);
                        }
                    }

                    foreach (var storageId in obsolete)
                    {
                        _storage.Delete(storageId);
                    }

                    _db.Commit();
                }
                catch
                {
                    _db.Rollback();
                    throw;
                }

                _lastVersion = version;
                foreach (var table in createdTables)
                {
                    _tables.Add(table.Name, table);
                }

                foreach (var plan in plans.Where(p => p.Item3 != null))
                {
                    RemoveFromMaps(plan.Item1, plan.Item3);
                    plan.Item1.Rows.Remove(plan.Item2);
                }

                foreach (var plan in plans.Where(p => p.Item4 != null))
                {
                    plan.Item1.Rows[plan.Item2] = plan.Item4;
                    AddToMaps(plan.Item1, plan.Item4);
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        private void CheckUniqueAgainstCommitted(TableData table, Dictionary<long, RowChange> changes)
        {
            foreach (var index in table.Indexes.Where(i => i.IsUnique))
            {
                if (!table.UniqueMaps.TryGetValue(index, out var map))
                {
                    continue;
                }

                foreach (var change in changes.Where(c => c.Value.NewRow != null))
                {
                    var key = KeyOf(table, index, change.Value.NewRow);
                    if (KeyCodec.AllNull(key))
                    {
                        continue;
                    }

                    var hash = KeyCodec.HashOf(key);
                    if (!map.TryGetValue(hash, out var holder) || holder == change.Key)
                    {
                        continue;
                    }

                    // The committed holder of the key only frees it if this transaction deletes it
                    // or gives it another key.
                    if (!changes.TryGetValue(holder, out var holderChange) ||
                        (holderChange.NewRow != null && KeyCodec.HashOf(KeyOf(table, index, holderChange.NewRow)) == hash))
                    {
                        throw new EsentErrorException(
                            $"Index '{index.Name}' of table '{table.Name}' already holds this key", JET_err.KeyDuplicate);
                    }
                }
            }
        }

        private void AddToMaps(TableData table, Row row)
        {
            foreach (var entry in table.UniqueMaps)
            {
                var key = KeyOf(table, entry.Key, row);
                if (!KeyCodec.AllNull(key))
                {
                    entry.Value[KeyCodec.HashOf(key)] = row.RowId;
                }
            }
        }

        private void RemoveFromMaps(TableData table, Row row)
        {
            foreach (var entry in table.UniqueMaps)
            {
                var key = KeyOf(table, entry.Key, row);
                if (KeyCodec.AllNull(key))
                {
                    continue;
                }

                var hash = KeyCodec.HashOf(key);
                if (entry.Value.TryGetValue(hash, out var holder) && holder == row.RowId)
                {
                    entry.Value.Remove(hash);
                }
            }
        }

        /// <summary>
        /// Adds a column to a committed table at once (the catalog change is not transactional).
        /// </summary>
        public void AddColumn(TableData table, ColumnDef column)
        {
            _lock.EnterWriteLock();
            try
            {
                table.Columns = table.Columns.Concat(new[] { column }).ToArray();
                SaveCatalog(table);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Adds an index to a committed table at once, building it from the committed rows.
        /// </summary>
        public void AddIndex(TableData table, IndexDef index)
        {
            _lock.EnterWriteLock();
            try
            {
                if (index.IsUnique)
                {
                    var map = BuildUniqueMap(table, index, true);
                    table.UniqueMaps[index] = map;
                }
                table.Indexes = table.Indexes.Concat(new[] { index }).ToArray();
                SaveCatalog(table);
            }
            catch (EsentErrorException ex) when (ex.Error == JET_err.SecondaryIndexCorrupted)
            {
                throw new EsentErrorException($"Rows of table '{table.Name}' share a key of index '{index.Name}'", JET_err.KeyDuplicate);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Writes a compacted copy of the committed database to a new file.
        /// </summary>
        public void CompactTo(string destination)
        {
            var fullDestination = FullPath(destination);
            if (File.Exists(fullDestination))
            {
                throw new EsentErrorException($"The database '{fullDestination}' already exists", JET_err.DatabaseDuplicate);
            }

            _lock.EnterReadLock();
            try
            {
                using (var target = OpenLite(fullDestination, true))
                {
                    foreach (var name in _db.GetCollectionNames().ToList())
                    {
                        var documents = _db.GetCollection(name).FindAll().ToList();
                        var targetCollection = target.Db.GetCollection(name);
                        if (documents.Count > 0)
                        {
                            targetCollection.InsertBulk(documents);
                        }
                    }
                }
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        private void SaveCatalog(TableData table)
        {
            var columns = new BsonArray(table.Columns.Select(c => (BsonValue)new BsonDocument
            {
                ["id"] = (long)c.Id,
                ["name"] = c.Name,
                ["type"] = (int)c.Type,
                ["cp"] = (int)c.Cp,
                ["cbMax"] = c.CbMax,
                ["grbit"] = (int)c.Grbit,
            }));
            var indexes = new BsonArray(table.Indexes.Select(i => (BsonValue)new BsonDocument
            {
                ["name"] = i.Name,
                ["grbit"] = (int)i.Grbit,
                ["segments"] = new BsonArray(i.Segments.Select(s => (BsonValue)new BsonDocument
                {
                    ["column"] = (long)s.Column.Id,
                    ["descending"] = s.Descending,
                })),
            }));

            _db.GetCollection(CatalogCollection).Upsert(new BsonDocument
            {
                ["_id"] = table.Name,
                ["number"] = table.Number,
                ["columns"] = columns,
                ["indexes"] = indexes,
            });
        }

        private TableData ReadCatalog(BsonDocument document)
        {
            var table = new TableData(this, document["_id"].AsString, document["number"].AsInt32);
            table.Columns = document["columns"].AsArray.Select(v => v.AsDocument).Select(c => new ColumnDef
            {
                Id = (uint)c["id"].AsInt64,
                Name = c["name"].AsString,
                Type = (JET_coltyp)c["type"].AsInt32,
                Cp = (JET_CP)c["cp"].AsInt32,
                CbMax = c["cbMax"].AsInt32,
                Grbit = (ColumndefGrbit)c["grbit"].AsInt32,
            }).ToArray();
            table.Indexes = document["indexes"].AsArray.Select(v => v.AsDocument).Select(i => new IndexDef
            {
                Name = i["name"].AsString,
                Grbit = (CreateIndexGrbit)i["grbit"].AsInt32,
                Segments = i["segments"].AsArray.Select(v => v.AsDocument).Select(s => new IndexSegment
                {
                    Column = table.GetColumn((uint)s["column"].AsInt64),
                    Descending = s["descending"].AsBoolean,
                }).ToArray(),
            }).ToArray();
            return table;
        }

        private static BsonDocument WriteRow(Row row)
        {
            var document = new BsonDocument
            {
                ["_id"] = row.RowId,
                ["v"] = row.Version,
            };
            foreach (var value in row.Values)
            {
                if (value.Value.StorageId != null)
                {
                    document["s" + value.Key] = value.Value.StorageId;
                }
                else
                {
                    document["c" + value.Key] = value.Value.Bytes;
                }
            }
            return document;
        }

        private static Row ReadRow(BsonDocument document)
        {
            var values = new Dictionary<uint, ColumnValue>();
            foreach (var element in document)
            {
                if (element.Key.Length < 2 || !uint.TryParse(element.Key.Substring(1), out var columnId))
                {
                    continue;
                }

                if (element.Key[0] == 'c' && element.Value.IsBinary)
                {
                    values[columnId] = new ColumnValue(element.Value.AsBinary);
                }
                else if (element.Key[0] == 's' && element.Value.IsString)
                {
                    values[columnId] = new ColumnValue(element.Value.AsString);
                }
            }
            return new Row(Convert.ToInt64(document["_id"].RawValue), Convert.ToInt64(document["v"].RawValue), values);
        }
    }
}
