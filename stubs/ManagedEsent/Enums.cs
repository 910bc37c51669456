// Stand-in for ManagedEsent's enumerations and option flags: the members the server passes (and the
// error codes the stand-in raises). Callers compare them by name; the numbers are the stand-in's.
using System;

namespace Microsoft.Isam.Esent.Interop
{
    public enum JET_coltyp
    {
        Long = 4,
        DateTime = 8,
        Binary = 9,
        Text = 10,
        LongBinary = 11,
        LongText = 12,
    }

    public enum JET_CP
    {
        None = 0,
        Unicode = 1200,
    }

    [Flags]
    public enum ColumndefGrbit
    {
        None = 0,
        ColumnFixed = 0x1,
        ColumnTagged = 0x2,
        ColumnNotNULL = 0x4,
        ColumnAutoincrement = 0x10,
    }

    [Flags]
    public enum CreateIndexGrbit
    {
        None = 0,
        IndexUnique = 0x1,
        IndexPrimary = 0x2,
        IndexDisallowNull = 0x4,
    }

    [Flags]
    public enum OpenTableGrbit
    {
        None = 0,
        ReadOnly = 0x4,
        Updatable = 0x8,
        Sequential = 0x8000,
    }

    [Flags]
    public enum AttachDatabaseGrbit
    {
        None = 0,
        DeleteCorruptIndexes = 0x10,
    }

    [Flags]
    public enum CreateDatabaseGrbit
    {
        None = 0,
    }

    [Flags]
    public enum OpenDatabaseGrbit
    {
        None = 0,
        ReadOnly = 0x1,
    }

    [Flags]
    public enum CloseDatabaseGrbit
    {
        None = 0,
    }

    [Flags]
    public enum CommitTransactionGrbit
    {
        None = 0,
    }

    [Flags]
    public enum CompactGrbit
    {
        None = 0,
    }

    [Flags]
    public enum MakeKeyGrbit
    {
        None = 0,
        NewKey = 0x1,
    }

    [Flags]
    public enum SeekGrbit
    {
        SeekEQ = 0x1,
    }

    public enum JET_prep
    {
        Insert = 0,
        Replace = 2,
    }

    /// <summary>
    /// Error codes: the three the server tests for, and those the stand-in raises itself.
    /// </summary>
    public enum JET_err
    {
        DatabaseDirtyShutdown = -550,
        NotInitialized = -1029,
        AlreadyInitialized = -1030,
        NotInTransaction = -1054,
        OutOfSessions = -1101,
        WriteConflict = -1102,
        InvalidSesid = -1104,
        DatabaseDuplicate = -1201,
        DatabaseInUse = -1202,
        DatabaseNotFound = -1203,
        DatabaseCorrupted = -1206,
        TableDuplicate = -1303,
        ObjectNotFound = -1305,
        InvalidTableId = -1310,
        IndexHasPrimary = -1402,
        IndexDuplicate = -1403,
        IndexNotFound = -1404,
        SecondaryIndexCorrupted = -1414,
        NullInvalid = -1504,
        ColumnNotFound = -1507,
        ColumnDuplicate = -1508,
        NullKeyDisallowed = -1053,
        NoCurrentRecord = -1603,
        KeyDuplicate = -1605,
        AlreadyPrepared = -1607,
        UpdateNotPrepared = -1609,
        PermissionDenied = -1809,
        FileNotFound = -1811,
        OutOfCursors = -1014,
        InvalidParameter = -2,
    }
}

namespace Microsoft.Isam.Esent.Interop.Windows7
{
    /// <summary>
    /// Column option that asks ESENT (Windows 7 and later) to compress the value; the stand-in
    /// records it with the column and stores the value as it is.
    /// </summary>
    public static class Windows7Grbits
    {
        public const ColumndefGrbit ColumnCompressed = (ColumndefGrbit)0x80000;
    }
}
