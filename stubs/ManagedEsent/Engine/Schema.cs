// Part of the ManagedEsent stand-in: table, column and index definitions, and a table's committed
// rows with the lookup maps of its unique indexes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Isam.Esent.Interop.Engine
{
    internal sealed class ColumnDef
    {
        public uint Id;
        public string Name;
        public JET_coltyp Type;
        public JET_CP Cp;
        public int CbMax;
        public ColumndefGrbit Grbit;

        public bool IsLong => Type == JET_coltyp.LongText || Type == JET_coltyp.LongBinary;
        public bool NotNull => (Grbit & ColumndefGrbit.ColumnNotNULL) != 0;
        public bool AutoIncrement => (Grbit & ColumndefGrbit.ColumnAutoincrement) != 0;
    }

    internal sealed class IndexSegment
    {
        public ColumnDef Column;
        public bool Descending;
    }

    internal sealed class IndexDef
    {
        public string Name;
        public CreateIndexGrbit Grbit;
        public IndexSegment[] Segments;

        public bool IsPrimary => (Grbit & CreateIndexGrbit.IndexPrimary) != 0;
        public bool IsUnique => IsPrimary || (Grbit & CreateIndexGrbit.IndexUnique) != 0;
        public bool DisallowNull => (Grbit & CreateIndexGrbit.IndexDisallowNull) != 0;
    }

    /// <summary>
    /// A table of one database file. Its definition lists are replaced, never changed in place, so
    /// readers may hold them without a lock. Rows and UniqueMaps are the committed state and are
    /// read under the file's read lock and changed under its write lock.
    /// </summary>
    internal sealed class TableData
    {
        public TableData(DatabaseFile file, string name, int number)
        {
            File = file;
            Name = name;
            Number = number;
        }

        public DatabaseFile File { get; }
        public string Name { get; }
        public int Number { get; }
        public string CollectionName => "t" + Number;

        public ColumnDef[] Columns = new ColumnDef[0];
        public IndexDef[] Indexes = new IndexDef[0];

        public readonly Dictionary<long, Row> Rows = new Dictionary<long, Row>();
        public readonly Dictionary<IndexDef, Dictionary<string, long>> UniqueMaps = new Dictionary<IndexDef, Dictionary<string, long>>();

        private int _lastAutoIncrement;

        public IndexDef PrimaryIndex => Indexes.FirstOrDefault(i => i.IsPrimary);

        public ColumnDef FindColumn(string name) =>
            Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

        public ColumnDef GetColumn(uint id)
        {
            var column = Columns.FirstOrDefault(c => c.Id == id);
            if (column == null)
            {
                throw new EsentErrorException($"Table '{Name}' has no column with id {id}", JET_err.ColumnNotFound);
            }
            return column;
        }

        public IndexDef FindIndex(string name) =>
            Indexes.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));

        public int NextAutoIncrement() => System.Threading.Interlocked.Increment(ref _lastAutoIncrement);

        public void SeenAutoIncrement(int value)
        {
            if (value > _lastAutoIncrement)
            {
                _lastAutoIncrement = value;
            }
        }

        public uint NextColumnId() => Columns.Length == 0 ? 1 : Columns.Max(c => c.Id) + 1;
    }

    /// <summary>
    /// A column value: its bytes, or for a long value kept in the file's long-value storage, the
    /// id it is stored under.
    /// </summary>
    internal sealed class ColumnValue
    {
        public ColumnValue(byte[] bytes)
        {
            Bytes = bytes;
        }

        public ColumnValue(string storageId)
        {
            StorageId = storageId;
        }

        public byte[] Bytes { get; }
        public string StorageId { get; }
    }

    /// <summary>
    /// One record. Version is the commit that wrote it (0 for a row not yet committed). A row is
    /// never changed once built: an update builds a new one with the same RowId.
    /// </summary>
    internal sealed class Row
    {
        public Row(long rowId, long version, Dictionary<uint, ColumnValue> values)
        {
            RowId = rowId;
            Version = version;
            Values = values;
        }

        public long RowId { get; }
        public long Version { get; }
        public Dictionary<uint, ColumnValue> Values { get; }

        public ColumnValue Get(uint columnId) => Values.TryGetValue(columnId, out var value) ? value : null;
    }
}
