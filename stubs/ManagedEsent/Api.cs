// Stand-in for ManagedEsent's Api class: the calls the server makes, carried out by the stand-in's
// engine (see Engine/DatabaseFile.cs). Column values are kept as ESENT keeps them, as bytes: text in
// the encoding given, a DateTime as its OLE automation date, a Guid as its 16 bytes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Isam.Esent.Interop.Engine;

namespace Microsoft.Isam.Esent.Interop
{
    /// <summary>
    /// Reports the progress of a long operation such as JetCompact.
    /// </summary>
    public delegate JET_err JET_PFNSTATUS(JET_SESID sesid, int snp, int snt, object data);

    public static class Api
    {
        private static T InSession<T>(JET_SESID sesid, Func<SessionCore, T> action)
        {
            var session = HandleTable.GetSession(sesid);
            lock (session.Sync)
            {
                session.CheckOpen();
                return action(session);
            }
        }

        private static void InSession(JET_SESID sesid, Action<SessionCore> action)
        {
            InSession(sesid, session =>
            {
                action(session);
                return 0;
            });
        }

        private static T OnCursor<T>(JET_SESID sesid, JET_TABLEID tableid, Func<Cursor, T> action)
        {
            return InSession(sesid, session => action(HandleTable.GetCursor(session, tableid)));
        }

        private static void OnCursor(JET_SESID sesid, JET_TABLEID tableid, Action<Cursor> action)
        {
            OnCursor(sesid, tableid, cursor =>
            {
                action(cursor);
                return 0;
            });
        }

        // Databases

        public static void JetAttachDatabase(JET_SESID sesid, string database, AttachDatabaseGrbit grbit)
        {
            // Only the DeleteCorruptIndexes flag is read, so other AttachDatabaseGrbit flags such
            // as ReadOnly change nothing here, whereas ESENT attaches the database read-only for
            // that flag.
            InSession(sesid, session =>
                session.Instance.Attach(database, (grbit & AttachDatabaseGrbit.DeleteCorruptIndexes) != 0));
        }

        public static void JetDetachDatabase(JET_SESID sesid, string database)
        {
            InSession(sesid, session => session.Instance.Detach(database));
        }

        public static void JetCreateDatabase(JET_SESID sesid, string database, string connect, out JET_DBID dbid, CreateDatabaseGrbit grbit)
        {
            // The connect string and grbit are ignored, so OverwriteExisting has no effect here,
            // unlike ESENT, which replaces an existing file when that flag is given.
            dbid = InSession(sesid, session => session.OpenDatabase(session.Instance.Create(database), false));
        }

        public static void JetOpenDatabase(JET_SESID sesid, string database, string connect, out JET_DBID dbid, OpenDatabaseGrbit grbit)
        {
            dbid = InSession(sesid, session =>
                session.OpenDatabase(session.Instance.GetAttached(database), (grbit & OpenDatabaseGrbit.ReadOnly) != 0));
        }

        public static void JetCloseDatabase(JET_SESID sesid, JET_DBID dbid, CloseDatabaseGrbit grbit)
        {
            InSession(sesid, session => session.CloseDatabase(dbid));
        }

        /// <summary>
        /// Writes a compacted copy of an attached database to a new file.
        /// </summary>
        public static void JetCompact(JET_SESID sesid, string sourceDatabase, string destinationDatabase,
            JET_PFNSTATUS statusCallback, object ignored, CompactGrbit grbit)
        {
            // The status callback is never called and grbit is ignored; ESENT reports progress
            // through the callback during compaction.
            InSession(sesid, session => session.Instance.GetAttached(sourceDatabase).CompactTo(destinationDatabase));
        }

        // Tables, columns and indexes

        internal static JET_TABLEID OpenTable(JET_SESID sesid, JET_DBID dbid, string name, OpenTableGrbit grbit)
        {
            return InSession(sesid, session =>
            {
                var database = session.GetDatabase(dbid);
                var table = session.FindTable(database.File, name);
                if (table == null)
                {
                    throw new EsentErrorException($"Table '{name}' does not exist", JET_err.ObjectNotFound);
                }
                return OpenCursor(session, database, table, database.ReadOnly || (grbit & OpenTableGrbit.ReadOnly) != 0);
            });
        }

        private static JET_TABLEID OpenCursor(SessionCore session, OpenDatabase database, TableData table, bool readOnly)
        {
            session.Instance.CheckCursorLimit();
            var cursor = new Cursor(session, database.File, table, readOnly);
            session.Cursors.Add(cursor);
            HandleTable.Cursors[cursor.Id] = cursor;
            return new JET_TABLEID(cursor.Id);
        }

        internal static void CloseTableIfOpen(JET_SESID sesid, JET_TABLEID tableid)
        {
            if (HandleTable.Cursors.TryGetValue(tableid.Value, out var cursor))
            {
                lock (cursor.Session.Sync)
                {
                    cursor.Close();
                }
            }
        }

        public static void JetCreateTable(JET_SESID sesid, JET_DBID dbid, string table, int pages, int density, out JET_TABLEID tableid)
        {
            tableid = InSession(sesid, session =>
            {
                var database = session.GetDatabase(dbid);
                if (database.ReadOnly)
                {
                    throw new EsentErrorException("The database is open read-only", JET_err.PermissionDenied);
                }
                if (string.IsNullOrEmpty(table))
                {
                    throw new EsentErrorException("A table needs a name", JET_err.InvalidParameter);
                }
                if (session.FindTable(database.File, table) != null)
                {
                    throw new EsentErrorException($"Table '{table}' already exists", JET_err.TableDuplicate);
                }

                var data = new TableData(database.File, table, database.File.NextTableNumber());
                session.AddCreatedTable(data);
                return OpenCursor(session, database, data, false);
            });
        }

        public static void JetAddColumn(JET_SESID sesid, JET_TABLEID tableid, string column, JET_COLUMNDEF columndef,
            byte[] defaultValue, int defaultValueSize, out JET_COLUMNID columnid)
        {
            columnid = OnCursor(sesid, tableid, cursor =>
            {
                var table = cursor.Table;
                if (string.IsNullOrEmpty(column) || columndef == null)
                {
                    throw new EsentErrorException("A column needs a name and a definition", JET_err.InvalidParameter);
                }
                if (table.FindColumn(column) != null)
                {
                    throw new EsentErrorException($"Table '{table.Name}' already has a column '{column}'", JET_err.ColumnDuplicate);
                }

                // defaultValue and defaultValueSize are not stored, so the new column has no
                // default here, unlike ESENT, which gives the column that default value.
                var definition = new ColumnDef
                {
                    Id = table.NextColumnId(),
                    Name = column,
                    Type = columndef.coltyp,
                    Cp = columndef.cp,
                    CbMax = columndef.cbMax,
                    Grbit = columndef.grbit,
                };

                if (cursor.Session.IsCreatedHere(table))
                {
                    table.Columns = table.Columns.Concat(new[] { definition }).ToArray();
                }
                else
                {
                    table.File.AddColumn(table, definition);
                }
                return new JET_COLUMNID(definition.Id);
            });
        }

        public static void JetCreateIndex(JET_SESID sesid, JET_TABLEID tableid, string indexName, CreateIndexGrbit grbit,
            string keyDescription, int keyDescriptionLength, int density)
        {
            OnCursor(sesid, tableid, cursor =>
            {
                var table = cursor.Table;
                if (string.IsNullOrEmpty(indexName))
                {
                    throw new EsentErrorException("An index needs a name", JET_err.InvalidParameter);
                }
                if (table.FindIndex(indexName) != null)
                {
                    throw new EsentErrorException($"Table '{table.Name}' already has an index '{indexName}'", JET_err.IndexDuplicate);
                }
                if ((grbit & CreateIndexGrbit.IndexPrimary) != 0 && table.PrimaryIndex != null)
                {
                    throw new EsentErrorException($"Table '{table.Name}' already has a primary index", JET_err.IndexHasPrimary);
                }

                var index = new IndexDef
                {
                    Name = indexName,
                    Grbit = grbit,
                    Segments = KeyCodec.ParseKeyDescription(table, keyDescription, keyDescriptionLength),
                };

                if (cursor.Session.IsCreatedHere(table))
                {
                    if (index.IsUnique)
                    {
                        table.UniqueMaps[index] = new Dictionary<string, long>(StringComparer.Ordinal);
                    }
                    table.Indexes = table.Indexes.Concat(new[] { index }).ToArray();
                    cursor.Session.NoteKeysOfWrittenRows(table);
                }
                else
                {
                    table.File.AddIndex(table, index);
                }
            });
        }

        public static void JetCloseTable(JET_SESID sesid, JET_TABLEID tableid)
        {
            OnCursor(sesid, tableid, cursor => cursor.Close());
        }

        public static JET_COLUMNID GetTableColumnid(JET_SESID sesid, JET_TABLEID tableid, string columnName)
        {
            return OnCursor(sesid, tableid, cursor =>
            {
                var column = cursor.Table.FindColumn(columnName);
                if (column == null)
                {
                    throw new EsentErrorException($"Table '{cursor.Table.Name}' has no column '{columnName}'", JET_err.ColumnNotFound);
                }
                return new JET_COLUMNID(column.Id);
            });
        }

        /// <summary>
        /// The table's columns by name; names are matched without regard to case.
        /// </summary>
        public static IDictionary<string, JET_COLUMNID> GetColumnDictionary(JET_SESID sesid, JET_TABLEID tableid)
        {
            return OnCursor(sesid, tableid, cursor =>
            {
                var columns = new Dictionary<string, JET_COLUMNID>(StringComparer.OrdinalIgnoreCase);
                foreach (var column in cursor.Table.Columns)
                {
                    columns[column.Name] = new JET_COLUMNID(column.Id);
                }
                return (IDictionary<string, JET_COLUMNID>)columns;
            });
        }

        // Navigation

        public static void JetSetCurrentIndex(JET_SESID sesid, JET_TABLEID tableid, string index)
        {
            OnCursor(sesid, tableid, cursor => cursor.SetCurrentIndex(index));
        }

        public static void MakeKey(JET_SESID sesid, JET_TABLEID tableid, string data, Encoding encoding, MakeKeyGrbit grbit)
        {
            if (encoding == null)
            {
                throw new ArgumentNullException(nameof(encoding));
            }
            var bytes = data == null ? null : encoding.GetBytes(data);
            OnCursor(sesid, tableid, cursor => cursor.MakeKey(bytes, grbit));
        }

        public static void MakeKey(JET_SESID sesid, JET_TABLEID tableid, Guid data, MakeKeyGrbit grbit)
        {
            var bytes = data.ToByteArray();
            OnCursor(sesid, tableid, cursor => cursor.MakeKey(bytes, grbit));
        }

        public static bool TrySeek(JET_SESID sesid, JET_TABLEID tableid, SeekGrbit grbit)
        {
            // Any seek option other than SeekEQ throws here; ManagedEsent's TrySeek also takes
            // options such as SeekGE and SeekLT and returns false when no record matches.
            if (grbit != SeekGrbit.SeekEQ)
            {
                throw new EsentErrorException("Only SeekEQ is supported", JET_err.InvalidParameter);
            }
            return OnCursor(sesid, tableid, cursor => cursor.TrySeekEqual());
        }

        public static bool TryMoveFirst(JET_SESID sesid, JET_TABLEID tableid)
        {
            return OnCursor(sesid, tableid, cursor => cursor.TryMoveFirst());
        }

        public static bool TryMoveNext(JET_SESID sesid, JET_TABLEID tableid)
        {
            return OnCursor(sesid, tableid, cursor => cursor.TryMoveNext());
        }

        // Updates

        public static void JetDelete(JET_SESID sesid, JET_TABLEID tableid)
        {
            OnCursor(sesid, tableid, cursor => cursor.Delete());
        }

        internal static void PrepareUpdate(JET_SESID sesid, JET_TABLEID tableid, JET_prep prep)
        {
            OnCursor(sesid, tableid, cursor => cursor.PrepareUpdate(prep));
        }

        internal static void SaveUpdate(JET_SESID sesid, JET_TABLEID tableid)
        {
            OnCursor(sesid, tableid, cursor => cursor.SaveUpdate());
        }

        internal static void CancelUpdate(JET_SESID sesid, JET_TABLEID tableid)
        {
            if (HandleTable.Sessions.TryGetValue(sesid.Value, out var session))
            {
                lock (session.Sync)
                {
                    if (HandleTable.Cursors.TryGetValue(tableid.Value, out var cursor) && cursor.Session == session)
                    {
                        cursor.CancelUpdate();
                    }
                }
            }
        }

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, string data, Encoding encoding)
        {
            if (encoding == null)
            {
                throw new ArgumentNullException(nameof(encoding));
            }
            var bytes = data == null ? null : encoding.GetBytes(data);
            OnCursor(sesid, tableid, cursor => cursor.SetColumn(columnid.Value, bytes));
        }

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, byte[] data)
        {
            var bytes = data == null ? null : (byte[])data.Clone();
            OnCursor(sesid, tableid, cursor => cursor.SetColumn(columnid.Value, bytes));
        }

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, DateTime data)
        {
            var bytes = BitConverter.GetBytes(data.ToOADate());
            OnCursor(sesid, tableid, cursor => cursor.SetColumn(columnid.Value, bytes));
        }

        public static void SetColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, Guid data)
        {
            var bytes = data.ToByteArray();
            OnCursor(sesid, tableid, cursor => cursor.SetColumn(columnid.Value, bytes));
        }

        // Retrieval (from the current record)

        /// <summary>
        /// The column's bytes, or null when the column is null.
        /// </summary>
        public static byte[] RetrieveColumn(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            var bytes = OnCursor(sesid, tableid, cursor => cursor.Retrieve(columnid.Value));
            return bytes == null ? null : (byte[])bytes.Clone();
        }

        public static string RetrieveColumnAsString(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid, Encoding encoding)
        {
            if (encoding == null)
            {
                throw new ArgumentNullException(nameof(encoding));
            }
            var bytes = OnCursor(sesid, tableid, cursor => cursor.Retrieve(columnid.Value));
            return bytes == null ? null : encoding.GetString(bytes);
        }

        public static DateTime? RetrieveColumnAsDateTime(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            var bytes = OnCursor(sesid, tableid, cursor => cursor.Retrieve(columnid.Value));
            if (bytes == null)
            {
                return null;
            }
            if (bytes.Length != 8)
            {
                throw new EsentErrorException("The column does not hold a date", JET_err.InvalidParameter);
            }
            return DateTime.FromOADate(BitConverter.ToDouble(bytes, 0));
        }
    }
}
