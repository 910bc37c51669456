// Stands in for the Sytarix xBase runtime's error code sets (Sytarix.Runtime): general codes as in
// the xBase error.ch, RDD subcodes numbered from 1001.
namespace Sytarix.Runtime
{
    public enum GenCodes : uint
    {
        EG_ARG = 1, EG_BOUND = 2, EG_STROVERFLOW = 3, EG_NUMOVERFLOW = 4, EG_ZERODIV = 5, EG_NUMERR = 6, EG_SYNTAX = 7,
        EG_CREATE = 20, EG_OPEN = 21, EG_CLOSE = 22, EG_READ = 23, EG_WRITE = 24, EG_UNSUPPORTED = 30, EG_LIMIT = 31,
        EG_CORRUPTION = 32, EG_DATATYPE = 33, EG_DATAWIDTH = 34, EG_NOTABLE = 35, EG_NOORDER = 36, EG_SHARED = 37,
        EG_NOTLOCKED = 38, EG_READONLY = 39, EG_APPENDLOCK = 40, EG_LOCK = 41,
    }

    public enum SubCodes : uint
    {
        None = 0,
        EDB_CONDITION = 1001,
        EDB_CREATEINDEX = 1002,
        ERDD_APPENDLOCK = 1003,
        ERDD_CORRUPT = 1004,
        ERDD_CREATE_DBF = 1005,
        ERDD_CREATE_FILE = 1006,
        ERDD_CREATE_MEMO = 1007,
        ERDD_CREATE_ORDER = 1008,
        ERDD_DATATYPE = 1009,
        ERDD_DATAWIDTH = 1010,
        ERDD_EXEC_SYNTAX = 1011,
        ERDD_FIELDSPEC = 1012,
        ERDD_INVALIDKEY = 1013,
        ERDD_INVALID_ORDER = 1014,
        ERDD_NOT_LOCKED = 1015,
        ERDD_NO_ORDER = 1016,
        ERDD_OPEN_FILE = 1017,
        ERDD_OPEN_MEMO = 1018,
        ERDD_OPEN_ORDER = 1019,
        ERDD_ORDER_POSITION = 1020,
        ERDD_POSTLOCK = 1021,
        ERDD_READ = 1022,
        ERDD_READLOCK = 1023,
        ERDD_READONLY = 1024,
        ERDD_READ_UNLOCK = 1025,
        ERDD_SEEK_NOORDER = 1026,
        ERDD_SHARED = 1027,
        ERDD_UNSUPPORTED = 1028,
        ERDD_WRITE = 1029,
        ERDD_WRITELOCK = 1030,
        ERDD_WRITE_APPEND = 1031,
        ERDD_WRITE_UNLOCK = 1032,
    }
}
