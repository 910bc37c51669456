// Part of the ManagedEsent stand-in: a session's state. A session sees the committed rows of each
// database plus the changes of its own open transactions (nested levels, innermost last); other
// sessions see those changes only once the outermost transaction commits.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Microsoft.Isam.Esent.Interop.Engine
{
    internal static class HandleTable
    {
        private static long _lastHandle;

        public static readonly ConcurrentDictionary<long, SessionCore> Sessions = new ConcurrentDictionary<long, SessionCore>();
        public static readonly ConcurrentDictionary<long, Cursor> Cursors = new ConcurrentDictionary<long, Cursor>();

        public static long NextHandle() => Interlocked.Increment(ref _lastHandle);

        public static SessionCore GetSession(JET_SESID sesid)
        {
            if (!Sessions.TryGetValue(sesid.Value, out var session))
            {
                throw new EsentErrorException("The session is not open", JET_err.InvalidSesid);
            }
            return session;
        }

        public static Cursor GetCursor(SessionCore session, JET_TABLEID tableid)
        {
            if (!Cursors.TryGetValue(tableid.Value, out var cursor) || cursor.Session != session)
            {
                throw new EsentErrorException("The table is not open in this session", JET_err.InvalidTableId);
            }
            return cursor;
        }
    }

    internal sealed class TxLevel
    {
        public readonly Dictionary<TableData, Dictionary<long, RowChange>> Changes = new Dictionary<TableData, Dictionary<long, RowChange>>();
        public readonly List<TableData> CreatedTables = new List<TableData>();

        // Unique keys written at this level: key text -> row id, per table and index.
        public readonly Dictionary<TableData, Dictionary<IndexDef, Dictionary<string, long>>> KeyMaps =
            new Dictionary<TableData, Dictionary<IndexDef, Dictionary<string, long>>>();

        public void NoteKeys(TableData table, Row row)
        {
            foreach (var index in table.Indexes.Where(i => i.IsUnique))
            {
                var key = table.File.KeyOf(table, index, row);
                if (KeyCodec.AllNull(key))
                {
                    continue;
                }

                if (!KeyMaps.TryGetValue(table, out var byIndex))
                {
                    KeyMaps[table] = byIndex = new Dictionary<IndexDef, Dictionary<string, long>>();
                }
                if (!byIndex.TryGetValue(index, out var map))
                {
                    byIndex[index] = map = new Dictionary<string, long>(StringComparer.Ordinal);
                }
                map[KeyCodec.HashOf(key)] = row.RowId;
            }
        }
    }

    internal sealed class OpenDatabase
    {
        public DatabaseFile File;
        public bool ReadOnly;
    }

    internal sealed class SessionCore
    {
        private readonly Dictionary<uint, OpenDatabase> _databases = new Dictionary<uint, OpenDatabase>();
        private uint _lastDbid;

        public SessionCore(Instance instance)
        {
            Instance = instance;
            Id = HandleTable.NextHandle();
        }

        public readonly object Sync = new object();
        public Instance Instance { get; }
        public long Id { get; }
        public bool Ended { get; private set; }
        public readonly List<TxLevel> Levels = new List<TxLevel>();
        public readonly List<Cursor> Cursors = new List<Cursor>();

        public void CheckOpen()
        {
            if (Ended)
            {
                throw new EsentErrorException("The session has ended", JET_err.InvalidSesid);
            }
        }

        public JET_DBID OpenDatabase(DatabaseFile file, bool readOnly)
        {
            var dbid = ++_lastDbid;
            _databases[dbid] = new OpenDatabase { File = file, ReadOnly = readOnly };
            return new JET_DBID(dbid);
        }

        public OpenDatabase GetDatabase(JET_DBID dbid)
        {
            if (!_databases.TryGetValue(dbid.Value, out var database))
            {
                throw new EsentErrorException("The database is not open in this session", JET_err.DatabaseNotFound);
            }
            return database;
        }

        public void CloseDatabase(JET_DBID dbid)
        {
            GetDatabase(dbid);
            _databases.Remove(dbid.Value);
        }

        public bool HasOpen(DatabaseFile file) => _databases.Values.Any(d => d.File == file);

        public TableData FindTable(DatabaseFile file, string name)
        {
            for (var i = Levels.Count - 1; i >= 0; i--)
            {
                var created = Levels[i].CreatedTables.FirstOrDefault(t =>
                    t.File == file && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
                if (created != null)
                {
                    return created;
                }
            }
            return file.FindTable(name);
        }

        public bool IsCreatedHere(TableData table) => Levels.Any(l => l.CreatedTables.Contains(table));

        public RowChange FindChange(TableData table, long rowId)
        {
            for (var i = Levels.Count - 1; i >= 0; i--)
            {
                if (Levels[i].Changes.TryGetValue(table, out var changes) && changes.TryGetValue(rowId, out var change))
                {
                    return change;
                }
            }
            return null;
        }

        /// <summary>
        /// The row as this session sees it, or null when it does not exist (or was deleted).
        /// </summary>
        public Row Visible(TableData table, long rowId)
        {
            var change = FindChange(table, rowId);
            // A committed row is read with no reference to when this session's transaction began,
            // unlike ESENT, whose transactions read a snapshot taken at their start; so, here, a
            // commit by another session can become visible partway through a transaction.
            return change != null ? change.NewRow : table.File.GetCommittedRow(table, rowId);
        }

        public List<Row> VisibleRows(TableData table)
        {
            // As in Visible, the committed rows are read as of the call and not of the
            // transaction's start, so two calls in one transaction can return different rows.
            var rows = table.File.GetCommittedRows(table).ToDictionary(r => r.RowId);
            foreach (var level in Levels)
            {
                if (!level.Changes.TryGetValue(table, out var changes))
                {
                    continue;
                }

                foreach (var change in changes)
                {
                    if (change.Value.NewRow == null)
                    {
                        rows.Remove(change.Key);
                    }
                    else
                    {
                        rows[change.Key] = change.Value.NewRow;
                    }
                }
            }
            return rows.Values.ToList();
        }

        /// <summary>
        /// Finds the row that this session sees with the given key in a unique index.
        /// </summary>
        public Row LookupUnique(TableData table, IndexDef index, string hash)
        {
            for (var i = Levels.Count - 1; i >= 0; i--)
            {
                if (Levels[i].KeyMaps.TryGetValue(table, out var byIndex) &&
                    byIndex.TryGetValue(index, out var map) &&
                    map.TryGetValue(hash, out var levelRowId))
                {
                    var row = Visible(table, levelRowId);
                    if (row != null && KeyCodec.HashOf(table.File.KeyOf(table, index, row)) == hash)
                    {
                        return row;
                    }
                }
            }

            var committedRowId = table.File.LookupCommitted(table, index, hash);
            if (committedRowId.HasValue)
            {
                var row = Visible(table, committedRowId.Value);
                if (row != null && KeyCodec.HashOf(table.File.KeyOf(table, index, row)) == hash)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Records a new state of a row (null: deleted) in the innermost transaction, or commits it
        /// at once when no transaction is open.
        /// </summary>
        public void Put(TableData table, long rowId, Row newRow, long baseVersion)
        {
            if (Levels.Count == 0)
            {
                var single = new TxLevel();
                PutInLevel(single, table, rowId, newRow, baseVersion);
                CommitToFiles(single);
                return;
            }

            PutInLevel(Levels[Levels.Count - 1], table, rowId, newRow, baseVersion);
        }

        private void PutInLevel(TxLevel level, TableData table, long rowId, Row newRow, long baseVersion)
        {
            if (!level.Changes.TryGetValue(table, out var changes))
            {
                level.Changes[table] = changes = new Dictionary<long, RowChange>();
            }

            if (changes.TryGetValue(rowId, out var existing))
            {
                existing.NewRow = newRow;
            }
            else
            {
                var earlier = FindChange(table, rowId);
                changes[rowId] = new RowChange
                {
                    NewRow = newRow,
                    BaseVersion = earlier?.BaseVersion ?? (baseVersion > 0 ? baseVersion : -1),
                };
            }

            if (newRow != null)
            {
                level.NoteKeys(table, newRow);
            }
        }

        public void AddCreatedTable(TableData table)
        {
            if (Levels.Count == 0)
            {
                table.File.Commit(new[] { table }, new Dictionary<TableData, Dictionary<long, RowChange>>());
                return;
            }
            Levels[Levels.Count - 1].CreatedTables.Add(table);
        }

        /// <summary>
        /// After an index is added to a table this session created, rows it already wrote are
        /// entered in the index's key maps.
        /// </summary>
        public void NoteKeysOfWrittenRows(TableData table)
        {
            foreach (var level in Levels)
            {
                if (level.Changes.TryGetValue(table, out var changes))
                {
                    foreach (var change in changes.Values.Where(c => c.NewRow != null))
                    {
                        level.NoteKeys(table, change.NewRow);
                    }
                }
            }
        }

        public void BeginTransaction()
        {
            // No nesting limit is checked here, unlike ESENT, which fails with JET_errTransTooDeep
            // beyond seven nested levels.
            Levels.Add(new TxLevel());
        }

        public void CommitTransaction()
        {
            if (Levels.Count == 0)
            {
                throw new EsentErrorException("No transaction is open", JET_err.NotInTransaction);
            }

            var top = Levels[Levels.Count - 1];
            if (Levels.Count == 1)
            {
                // On failure the transaction stays open, to be rolled back by the caller.
                CommitToFiles(top);
                Levels.RemoveAt(0);
                return;
            }

            var parent = Levels[Levels.Count - 2];
            parent.CreatedTables.AddRange(top.CreatedTables);
            foreach (var tableChanges in top.Changes)
            {
                if (!parent.Changes.TryGetValue(tableChanges.Key, out var parentChanges))
                {
                    parent.Changes[tableChanges.Key] = parentChanges = new Dictionary<long, RowChange>();
                }

                foreach (var change in tableChanges.Value)
                {
                    if (parentChanges.TryGetValue(change.Key, out var parentChange))
                    {
                        parentChange.NewRow = change.Value.NewRow;
                    }
                    else
                    {
                        parentChanges[change.Key] = new RowChange { NewRow = change.Value.NewRow, BaseVersion = change.Value.BaseVersion };
                    }

                    if (change.Value.NewRow != null)
                    {
                        parent.NoteKeys(tableChanges.Key, change.Value.NewRow);
                    }
                }
            }
            Levels.RemoveAt(Levels.Count - 1);
        }

        public void RollbackTransaction()
        {
            if (Levels.Count == 0)
            {
                throw new EsentErrorException("No transaction is open", JET_err.NotInTransaction);
            }

            Levels.RemoveAt(Levels.Count - 1);
            foreach (var cursor in Cursors)
            {
                cursor.CancelUpdate();
            }
        }

        private static void CommitToFiles(TxLevel level)
        {
            var files = level.CreatedTables.Select(t => t.File).Concat(level.Changes.Keys.Select(t => t.File)).Distinct();
            foreach (var file in files)
            {
                file.Commit(
                    level.CreatedTables.Where(t => t.File == file).ToList(),
                    level.Changes.Where(c => c.Key.File == file).ToDictionary(c => c.Key, c => c.Value));
            }
        }

        /// <summary>
        /// Ends the session: open transactions are rolled back and its tables closed.
        /// </summary>
        public void End()
        {
            if (Ended)
            {
                return;
            }

            Levels.Clear();
            foreach (var cursor in Cursors.ToList())
            {
                cursor.Close();
            }
            _databases.Clear();
            Ended = true;
            HandleTable.Sessions.TryRemove(Id, out _);
        }
    }
}
