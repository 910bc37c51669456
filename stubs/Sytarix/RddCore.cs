// Stands in for the Sytarix RDD core that the table drivers (024 DBF/NTX/FlexFile, 023 DBFCDX)
// build on: the work-area base class RDDBase and the RDD parameter records (namespace LansaLin).
using System;
using System.Collections.Generic;
using Sytarix;
using Sytarix.Runtime;

namespace LansaLin
{
    public class DBFFIELD
    {
        public enum FieldType { None = 0, Character, Numeric, Float, Date, Logical, Memo, NumericString, LOGICAL = Logical }

        public string fieldName;
        public FieldType fieldType;
        public uint fieldLength;
        public uint fieldDecimals;
        public string fieldAlias;
    }

    public enum LockMode { UNLOCK = 0, HEADERLOCK = 1, APPEND = 2 }

    public class DBOPENINFO
    {
        public string sName;
        public string sExt;
        public string sAlias;
        public uint uiArea;
        public bool fShared;
        public bool fReadOnly;
    }

    public class DBLOCKINFO
    {
        public enum LockMethod { EXCLUSIVE = 1, MULTIPLE = 2, FILE = 3, IMPLIED = 4 }
        public object recID;
        public LockMethod uiMethod;
        public bool fResult;
    }

    /// <summary>Record lock bookkeeping of a file: where the lock region starts and what holds it.</summary>
    public struct LOCKINFO
    {
        public System.IO.FileStream file;
        public object hfTag;
        public long liTag;
        public long lLockOffset;
        public long liSpace;
        public long dwLockLength;
        public uint uiRetries;
    }

    public class DBRELINFO
    {
        public ICodeblock itmCobExpr;
        public string abKey;
        public RDDBase lpaParent;
    }

    public class DBSCOPEINFO
    {
        public ICodeblock itmCobFor;
        public ICodeblock itmCobWhile;
        public long lNext;
        public object itmRecID;
        public bool fRest;
        public bool fLast;
    }

    public class DBTRANSITEM
    {
        public uint uiSource;
        public uint uiDest;
    }

    public class DBTRANSINFO
    {
        public RDDBase lpaDest;
        public DBSCOPEINFO dbsci = new DBSCOPEINFO();
        public int uiFlags;
        public uint uiItemCount;
        public DBTRANSITEM[] lpTransItems;

        public DBTRANSINFO(uint itemCount)
        {
            uiItemCount = itemCount;
            lpTransItems = new DBTRANSITEM[itemCount];
            for (int i = 0; i < itemCount; i++) lpTransItems[i] = new DBTRANSITEM();
        }
    }

    /// <summary>DBTRANSINFO.uiFlags: the structures match (records can be copied by buffer), PutRec can be used.</summary>
    public static class DBTransFlags
    {
        public const int SDEFAULT = 1;
        public const int PUTREC = 2;
    }

    public static class SortFlags
    {
        public const int DEFAULT = 0;
        public const int REVERSE = 1;
        public const int CHARSET = 2;
        public const int NUMERIC = 4;
        public const int LONG = 8;
    }

    public class DBSORTITEM
    {
        public int iField;
        public int iFlags;
        public int iOffSet;
        public int iLen;
    }

    public class DBSORTINFO
    {
        public DBTRANSINFO dbtri;
        public uint uiItemCount;
        public DBSORTITEM[] lpdbsItem;

        public DBSORTINFO(uint transItemCount, uint sortItemCount)
        {
            dbtri = new DBTRANSINFO(transItemCount);
            uiItemCount = sortItemCount;
            lpdbsItem = new DBSORTITEM[sortItemCount];
            for (int i = 0; i < sortItemCount; i++) lpdbsItem[i] = new DBSORTITEM();
        }
    }

    public class DBSEEKINFO
    {
        public object lpval;
        public bool fSoft;
        public bool fLast;
    }

    public class DBFILTERINFO
    {
        public ICodeblock itmCobExpr;
        public string abFilterText;
    }

    public class DBORDERINFO
    {
        public string atomBagName;
        public string sBagName;
        public object itmOrder;
        public object itmNewVal;
        public object itmResult;
        public bool fAllTags;
    }

    public class DBORDERCONDINFO
    {
        public bool fActive;
        public string abFor;
        public ICodeblock itmCobFor;
        public ICodeblock itmCobWhile;
        public ICodeblock itmCobEval;
        public int lStep;
        public long lStartRecno;
        public int lNextCount;
        public int lRecno;
        public bool fRest;
        public bool fDescending;
        public bool fScoped;
        public bool fAll;
        public bool fAdditive;
        public bool fCustom;
        public bool fNoOptimize;
    }

    public class DBORDERCREATEINFO
    {
        public string abBagName;
        public string atomBagName;
        public object itmOrder;
        public string abExpr;
        public ICodeblock itmCobExpr;
        public bool fUnique;
        public DBORDERCONDINFO lpdbOrdCondInfo;
    }
}
