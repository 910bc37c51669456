// Part of the ManagedEsent stand-in: a cursor on a table (what a JET_TABLEID names). It has a
// current index, a key buffer for seeks, a position, and at most one prepared update.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Isam.Esent.Interop.Engine
{
    internal sealed class PendingUpdate
    {
        public JET_prep Prep;
        public long RowId;
        public long BaseVersion;
        public Dictionary<uint, ColumnValue> Values;
        public readonly Dictionary<uint, MemoryStream> Streams = new Dictionary<uint, MemoryStream>();
    }

    internal sealed class Cursor
    {
        private sealed class Entry
        {
            public byte[][] Key;
            public long RowId;
        }

        private readonly List<byte[]> _keyBuffer = new List<byte[]>();
        private IndexDef _index;
        private long? _currentRowId;
        private byte[][] _currentKey;
        private bool _pendingFirst;
        private List<Entry> _snapshot;
        private int _snapshotPosition;

        public Cursor(SessionCore session, DatabaseFile file, TableData table, bool readOnly)
        {
            Session = session;
            File = file;
            Table = table;
            ReadOnly = readOnly;
            Id = HandleTable.NextHandle();
            _index = table.PrimaryIndex;
            _pendingFirst = true;
        }

        public long Id { get; }
        public SessionCore Session { get; }
        public DatabaseFile File { get; }
        public TableData Table { get; }
        public bool ReadOnly { get; }
        public PendingUpdate Update { get; private set; }

        public void Close()
        {
            Update = null;
            Session.Cursors.Remove(this);
            HandleTable.Cursors.TryRemove(Id, out _);
        }

        public void SetCurrentIndex(string name)
        {
            var index = string.IsNullOrEmpty(name) ? Table.PrimaryIndex : Table.FindIndex(name);
            if (index == null && !string.IsNullOrEmpty(name))
            {
                throw new EsentErrorException($"Table '{Table.Name}' has no index '{name}'", JET_err.IndexNotFound);
            }

            // The cursor moves to the first record of the new index.
            _index = index;
            _keyBuffer.Clear();
            _snapshot = null;
            _currentRowId = null;
            _pendingFirst = true;
        }

        public void MakeKey(byte[] raw, MakeKeyGrbit grbit)
        {
            if (_index == null)
            {
                throw new EsentErrorException($"Table '{Table.Name}' has no current index to make a key for", JET_err.IndexNotFound);
            }
            if ((grbit & MakeKeyGrbit.NewKey) != 0)
            {
                _keyBuffer.Clear();
            }
            if (_keyBuffer.Count >= _index.Segments.Length)
            {
                throw new EsentErrorException($"Index '{_index.Name}' has only {_index.Segments.Length} key column(s)", JET_err.InvalidParameter);
            }

            _keyBuffer.Add(KeyCodec.NormaliseSegment(_index.Segments[_keyBuffer.Count].Column, raw));
        }

        public bool TrySeekEqual()
        {
            if (_keyBuffer.Count == 0)
            {
                throw new EsentErrorException("No key was made before the seek", JET_err.InvalidParameter);
            }

            var key = _keyBuffer.ToArray();
            _keyBuffer.Clear();
            _pendingFirst = false;

            if (_index.IsUnique && key.Length == _index.Segments.Length)
            {
                _snapshot = null;
                var row = KeyCodec.AllNull(key) ? null : Session.LookupUnique(Table, _index, KeyCodec.HashOf(key));
                if (row == null)
                {
                    _currentRowId = null;
                    return false;
                }
                SetPosition(row.RowId, File.KeyOf(Table, _index, row));
                return true;
            }

            BuildSnapshot();
            for (var i = 0; i < _snapshot.Count; i++)
            {
                if (KeyCodec.Compare(_index, _snapshot[i].Key, key, key.Length) == 0)
                {
                    _snapshotPosition = i;
                    SetPosition(_snapshot[i].RowId, _snapshot[i].Key);
                    return true;
                }
            }

            _currentRowId = null;
            return false;
        }

        public bool TryMoveFirst()
        {
            _pendingFirst = false;
            BuildSnapshot();
            _snapshotPosition = -1;
            _currentRowId = null;
            return MoveOn();
        }

        public bool TryMoveNext()
        {
            if (_pendingFirst)
            {
                if (!TryMoveFirst())
                {
                    return false;
                }
            }

            if (!_currentRowId.HasValue)
            {
                return false;
            }

            if (_snapshot == null)
            {
                BuildSnapshot();
                var current = new Entry { Key = _currentKey, RowId = _currentRowId.Value };
                _snapshotPosition = _snapshot.Count(e => CompareEntries(e, current) <= 0) - 1;
            }

            return MoveOn();
        }

        private bool MoveOn()
        {
            while (++_snapshotPosition < _snapshot.Count)
            {
                var entry = _snapshot[_snapshotPosition];
                if (Session.Visible(Table, entry.RowId) != null)
                {
                    SetPosition(entry.RowId, entry.Key);
                    return true;
                }
            }

            _currentRowId = null;
            return false;
        }

        private void SetPosition(long rowId, byte[][] key)
        {
            _currentRowId = rowId;
            _currentKey = key;
        }

        private void BuildSnapshot()
        {
            var entries = Session.VisibleRows(Table).Select(r => new Entry
            {
                RowId = r.RowId,
                Key = _index == null ? new byte[0][] : File.KeyOf(Table, _index, r),
            }).ToList();
            // The set and order of rows are fixed when the snapshot is built, so rows this session
            // inserts afterwards are not reached by TryMoveNext until the snapshot is rebuilt; an
            // ESENT cursor walks the live index.
            entries.Sort(CompareEntries);
            _snapshot = entries;
        }

        private int CompareEntries(Entry left, Entry right)
        {
            var result = _index == null ? 0 : KeyCodec.Compare(_index, left.Key, right.Key, _index.Segments.Length);
            return result != 0 ? result : left.RowId.CompareTo(right.RowId);
        }

        public Row CurrentRow()
        {
            if (_pendingFirst)
            {
                TryMoveFirst();
            }
            if (!_currentRowId.HasValue)
            {
                throw new EsentErrorException("The cursor is not on a record", JET_err.NoCurrentRecord);
            }

            var row = Session.Visible(Table, _currentRowId.Value);
            if (row == null)
            {
                throw new EsentErrorException("The current record was deleted", JET_err.NoCurrentRecord);
            }
            return row;
        }

        public byte[] Retrieve(uint columnId)
        {
            Table.GetColumn(columnId);
            return File.ValueBytes(Table, CurrentRow(), columnId);
        }

        /// <summary>
        /// The value in the prepared update's copy of the record, else in the current record.
        /// </summary>
        public byte[] RetrieveCopy(uint columnId)
        {
            if (Update == null)
            {
                return Retrieve(columnId);
            }

            Table.GetColumn(columnId);
            if (Update.Streams.TryGetValue(columnId, out var stream))
            {
                return stream.ToArray();
            }

            var value = Update.Values.TryGetValue(columnId, out var v) ? v : null;
            if (value == null)
            {
                return null;
            }
            return value.Bytes ?? File.ValueBytes(Table, new Row(Update.RowId, Update.BaseVersion, Update.Values), columnId);
        }

        private void CheckWritable()
        {
            if (ReadOnly)
            {
                throw new EsentErrorException($"Table '{Table.Name}' is open read-only", JET_err.PermissionDenied);
            }
        }

        public void Delete()
        {
            CheckWritable();
            var row = CurrentRow();
            Session.Put(Table, row.RowId, null, row.Version);
        }

        public void PrepareUpdate(JET_prep prep)
        {
            CheckWritable();
            if (Update != null)
            {
                throw new EsentErrorException("An update is already prepared on this cursor", JET_err.AlreadyPrepared);
            }

            switch (prep)
            {
                case JET_prep.Insert:
                    var values = new Dictionary<uint, ColumnValue>();
                    foreach (var column in Table.Columns.Where(c => c.AutoIncrement && c.Type == JET_coltyp.Long))
                    {
                        values[column.Id] = new ColumnValue(BitConverter.GetBytes(Table.NextAutoIncrement()));
                    }
                    Update = new PendingUpdate { Prep = prep, RowId = File.NextRowId(), BaseVersion = -1, Values = values };
                    break;

                case JET_prep.Replace:
                    var row = CurrentRow();
                    Update = new PendingUpdate
                    {
                        Prep = prep,
                        RowId = row.RowId,
                        BaseVersion = row.Version,
                        Values = new Dictionary<uint, ColumnValue>(row.Values),
                    };
                    break;

                // Only Insert and Replace are handled here; ESENT also offers other preparations,
                // such as InsertCopy and ReplaceNoLock, which throw in this stub.
                default:
                    throw new EsentErrorException("Unknown update type " + prep, JET_err.InvalidParameter);
            }
        }

        private PendingUpdate RequireUpdate()
        {
            if (Update == null)
            {
                throw new EsentErrorException("No update is prepared on this cursor", JET_err.UpdateNotPrepared);
            }
            return Update;
        }

        public void SetColumn(uint columnId, byte[] value)
        {
            var update = RequireUpdate();
            Table.GetColumn(columnId);
            update.Streams.Remove(columnId);
            if (value == null)
            {
                update.Values.Remove(columnId);
            }
            else
            {
                update.Values[columnId] = new ColumnValue(value);
            }
        }

        /// <summary>
        /// The writable buffer of a column in the prepared update, holding its current value.
        /// </summary>
        public MemoryStream UpdateStream(uint columnId)
        {
            var update = RequireUpdate();
            if (!update.Streams.TryGetValue(columnId, out var stream))
            {
                stream = new MemoryStream();
                var current = RetrieveCopy(columnId);
                if (current != null)
                {
                    stream.Write(current, 0, current.Length);
                }
                update.Streams[columnId] = stream;
            }
            return stream;
        }

        public void SaveUpdate()
        {
            var update = RequireUpdate();
            foreach (var stream in update.Streams)
            {
                update.Values[stream.Key] = new ColumnValue(stream.Value.ToArray());
            }
            update.Streams.Clear();

            var row = new Row(update.RowId, 0, new Dictionary<uint, ColumnValue>(update.Values));
            foreach (var column in Table.Columns.Where(c => c.NotNull))
            {
                if (!row.Values.ContainsKey(column.Id))
                {
                    throw new EsentErrorException($"Column '{column.Name}' of table '{Table.Name}' may not be null", JET_err.NullInvalid);
                }
            }

            foreach (var index in Table.Indexes)
            {
                var key = File.KeyOf(Table, index, row);
                if (index.DisallowNull && KeyCodec.HasNull(key))
                {
                    throw new EsentErrorException($"Index '{index.Name}' of table '{Table.Name}' takes no null key", JET_err.NullKeyDisallowed);
                }

                if (index.IsUnique && !KeyCodec.AllNull(key))
                {
                    var holder = Session.LookupUnique(Table, index, KeyCodec.HashOf(key));
                    if (holder != null && holder.RowId != row.RowId)
                    {
                        throw new EsentErrorException($"Index '{index.Name}' of table '{Table.Name}' already holds this key", JET_err.KeyDuplicate);
                    }
                }
            }

            Session.Put(Table, row.RowId, row, update.Prep == JET_prep.Insert ? -1 : update.BaseVersion);
            Update = null;
        }

        public void CancelUpdate()
        {
            Update = null;
        }
    }
}
