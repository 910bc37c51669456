// Stand-in for ManagedEsent's handle and definition types (JET_SESID, JET_DBID, JET_TABLEID,
// JET_COLUMNID, JET_COLUMNDEF). Handles are numbers that the stand-in maps to its own objects.
using System;

namespace Microsoft.Isam.Esent.Interop
{
    public struct JET_SESID : IEquatable<JET_SESID>
    {
        internal long Value;

        internal JET_SESID(long value)
        {
            Value = value;
        }

        public static JET_SESID Nil => new JET_SESID(0);

        public bool Equals(JET_SESID other) => Value == other.Value;
        public override bool Equals(object obj) => obj is JET_SESID other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public static bool operator ==(JET_SESID left, JET_SESID right) => left.Equals(right);
        public static bool operator !=(JET_SESID left, JET_SESID right) => !left.Equals(right);
        public override string ToString() => "JET_SESID(" + Value + ")";
    }

    public struct JET_DBID : IEquatable<JET_DBID>
    {
        internal uint Value;

        internal JET_DBID(uint value)
        {
            Value = value;
        }

        public static JET_DBID Nil => new JET_DBID(uint.MaxValue);

        public bool Equals(JET_DBID other) => Value == other.Value;
        public override bool Equals(object obj) => obj is JET_DBID other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public static bool operator ==(JET_DBID left, JET_DBID right) => left.Equals(right);
        public static bool operator !=(JET_DBID left, JET_DBID right) => !left.Equals(right);
        public override string ToString() => "JET_DBID(" + Value + ")";
    }

    public struct JET_TABLEID : IEquatable<JET_TABLEID>
    {
        internal long Value;

        internal JET_TABLEID(long value)
        {
            Value = value;
        }

        public static JET_TABLEID Nil => new JET_TABLEID(0);

        public bool Equals(JET_TABLEID other) => Value == other.Value;
        public override bool Equals(object obj) => obj is JET_TABLEID other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public static bool operator ==(JET_TABLEID left, JET_TABLEID right) => left.Equals(right);
        public static bool operator !=(JET_TABLEID left, JET_TABLEID right) => !left.Equals(right);
        public override string ToString() => "JET_TABLEID(" + Value + ")";
    }

    public struct JET_COLUMNID : IEquatable<JET_COLUMNID>
    {
        internal uint Value;

        internal JET_COLUMNID(uint value)
        {
            Value = value;
        }

        public static JET_COLUMNID Nil => new JET_COLUMNID(0);

        public bool Equals(JET_COLUMNID other) => Value == other.Value;
        public override bool Equals(object obj) => obj is JET_COLUMNID other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
        public static bool operator ==(JET_COLUMNID left, JET_COLUMNID right) => left.Equals(right);
        public static bool operator !=(JET_COLUMNID left, JET_COLUMNID right) => !left.Equals(right);
        public override string ToString() => "JET_COLUMNID(" + Value + ")";
    }

    /// <summary>
    /// Describes a column for JetAddColumn.
    /// </summary>
    public class JET_COLUMNDEF
    {
        /// <summary>
        /// Only these four properties exist here; ManagedEsent's JET_COLUMNDEF also has columnid,
        /// which is filled in when column information is read back, among other fields.
        /// </summary>
        public JET_coltyp coltyp { get; set; }
        public JET_CP cp { get; set; }
        public int cbMax { get; set; }
        public ColumndefGrbit grbit { get; set; }
    }
}
