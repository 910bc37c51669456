// Stands in for the Sytarix RDD core's work-area base class (LansaLin.RDDBase): the state every
// driver shares (fields, position flags, relations, filter), the runtime settings the drivers read
// (RT_*), error posting, and the generic moves (Skip over SkipRaw/SkipFilter) the drivers build on.
using System;
using System.Collections.Generic;
using Sytarix;
using Sytarix.Runtime;

namespace Sytarix.Runtime
{
    /// <summary>A numeric field value as the drivers return it: value, width and decimals.</summary>
    public struct DBFloat : IFloat
    {
        public readonly double Value;
        public readonly int Length;
        public int Digits => Length;
        double IFloat.Value => Value;
        int IFloat.Decimals => Decimals;
        public readonly int Decimals;

        public DBFloat(double value, int length, int decimals)
        {
            Value = value;
            Length = length;
            Decimals = decimals;
        }

        public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

}

namespace LansaLin
{
    /// <summary>The filter state of a work area.</summary>
    public class DBFILTERSTATE
    {
        public bool fFilter;
        public ICodeblock itmCobExpr;
        public string abFilterText;
    }

    /// <summary>
    /// A table or memo file of a work area. Region locks on a read-only handle are taken where the
    /// platform allows them; where it refuses them (Mono on Unix locks only writable handles) a
    /// read-only area goes on without the lock, since it never writes.
    /// </summary>
    public class RddFileStream : System.IO.FileStream
    {
        public RddFileStream(string path, System.IO.FileAccess access, System.IO.FileShare share)
            : base(path, System.IO.FileMode.Open, access, share, 4096, System.IO.FileOptions.RandomAccess) { }

        /// <summary>
        /// Unlike FileStream.Lock, which throws an IOException when the region cannot be locked,
        /// this override drops an IOException or UnauthorizedAccessException from a handle opened
        /// without write access, so the caller carries on as if the lock were held; a writable
        /// handle still gets the exception.
        /// </summary>
        public override void Lock(long position, long length)
        {
            try { base.Lock(position, length); }
            catch (Exception e) when (!CanWrite && (e is System.IO.IOException || e is UnauthorizedAccessException)) { }
        }

        /// <summary>
        /// As with Lock, an IOException or UnauthorizedAccessException from a read-only handle is
        /// dropped here. FileStream.Unlock itself would throw it.
        /// </summary>
        public override void Unlock(long position, long length)
        {
            try { base.Unlock(position, length); }
            catch (Exception e) when (!CanWrite && (e is System.IO.IOException || e is UnauthorizedAccessException)) { }
        }
    }

    public abstract class RDDBase : IDisposable
    {
        public const uint ES_ERROR = 2;
        /// <summary>Runtime type code of a STRING argument.</summary>
        public const uint ADT_STRING = 7;
        /// <summary>Sort item flags: descending, and numbers kept as text (compared as bytes).</summary>
        public const int SF_DESCEND = SortFlags.REVERSE;
        public const int SF_STRNUM = 0x10;

        protected DBFFIELD[] m_fields = new DBFFIELD[0];
        protected uint[] m_fieldOffsets = new uint[1];
        protected uint m_uiFieldCount;
        protected uint m_uiRecSize;
        protected string m_alias;
        protected uint m_uiArea;
        protected bool m_fShared;
        protected bool m_fReadOnly;
        protected bool m_fBof;
        protected bool m_fEof;
        protected bool m_fFound;
        protected bool m_fTop;
        protected bool m_fBottom;
        protected object m_valResult;
        protected DBFILTERSTATE m_dbfi = new DBFILTERSTATE();
        protected List<DBRELINFO> m_lpdbRelations = new List<DBRELINFO>();

        // Table state kept by the DBF drivers.
        protected internal uint m_lRecno;
        protected internal uint m_lRecCount;
        protected internal uint m_uiDataOffs;
        protected internal bool m_fBuffValid;
        protected internal bool m_fValid;
        protected internal bool m_fAnsi;
        protected internal bool m_fFlock;
        protected internal bool m_fDeleted;
        protected internal bool m_fHeaderLock;
        protected internal bool m_fNewRecord;
        protected internal bool m_fDbt;
        protected internal string m_fileName;
        protected internal string m_dbfName;
        protected internal string m_memoName;
        protected internal DBORDERCONDINFO m_lpdbOrdCondInfo;

        // Runtime settings the drivers read (SET ANSI, SET DEFAULT, SET DELETED, lock retries, ...).
        public static bool RT_Ansi { get => State.Ansi; set => State.Ansi = value; }
        public static string RT_Default { get => State.Default; set => State.Default = value; }
        public static bool RT_Deleted { get => State.Deleted; set => State.Deleted = value; }
        public static uint RT_RddCodePage { get => State.RddCodePage; set => State.RddCodePage = value; }
        public static uint RT_DosCodePage = 437;
        public static uint RT_WinCodePage = 1252;
        public static uint RT_LockRetries = 1;
        public static bool RT_NewIndexLock = false;
        public static bool RT_HPLocking = false;
        public static uint RT_MemoBlockSize = 64;
        public static string RT_MemoExt = null;
        [ThreadStatic] public static bool RT_NetErr;
        [ThreadStatic] public static Exception RT_LastError;
        public static ErrorInfo RT_ErrInfo => State.ErrInfo;

        protected RDDBase() { }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        public uint FieldCount => m_uiFieldCount;
        public string Alias => m_alias;
        public uint Area => m_uiArea;

        // ---- field list ----
        public virtual bool SetFieldExtent(uint fieldCount)
        {
            m_fields = new DBFFIELD[fieldCount];
            m_fieldOffsets = new uint[fieldCount + 1];
            m_uiFieldCount = 0;
            return true;
        }

        public virtual bool AddField(ref DBFFIELD lpfi)
        {
            if (m_uiFieldCount >= m_fields.Length)
            {
                Array.Resize(ref m_fields, (int)m_uiFieldCount + 1);
                Array.Resize(ref m_fieldOffsets, (int)m_uiFieldCount + 2);
            }
            m_fields[m_uiFieldCount++] = lpfi;
            m_fieldOffsets[m_uiFieldCount] = m_uiRecSize;
            return true;
        }

        public virtual bool CreateFields(DBFFIELD[] fields)
        {
            bool ok = SetFieldExtent((uint)fields.Length);
            for (int i = 0; ok && i < fields.Length; i++) ok = AddField(ref fields[i]);
            return ok;
        }

        /// <summary>1-based field number of a name, 0 when there is none.</summary>
        public virtual uint FieldIndex(string name)
        {
            for (uint i = 0; i < m_uiFieldCount; i++)
                if (string.Equals(m_fields[i].fieldName, name?.Trim(), StringComparison.OrdinalIgnoreCase)) return i + 1;
            return 0;
        }

        /// <summary>Description of the 0-based field number.</summary>
        public DBFFIELD FieldSpecOf(uint index) => m_fields[index];

        /// <summary>Name of the 1-based field number.</summary>
        public virtual bool FieldName(uint uiPos, ref string name)
        {
            if (uiPos == 0 || uiPos > m_uiFieldCount) return PostArgumentError(SubCodes.ERDD_FIELDSPEC, uiPos);
            name = m_fields[uiPos - 1].fieldName;
            return true;
        }

        public virtual bool FieldInfo(uint uiPos, DBFieldInfo uiOrdinal, ref object lpitm)
        {
            if (uiPos >= m_uiFieldCount) return PostArgumentError(SubCodes.ERDD_FIELDSPEC, uiPos + 1);
            var f = m_fields[uiPos];
            switch (uiOrdinal)
            {
                case DBFieldInfo.DBS_TYPE: lpitm = f.fieldType; return true;
                default: lpitm = null; return false;
            }
        }

        // ---- open / close ----
        /// <summary>
        /// Opens an existing file of this work area: a relative name is taken from SET DEFAULT (or the
        /// current folder) and fileName is set to the full path. Read-only areas open it for reading;
        /// shared areas let others read and write it. Throws when the file cannot be opened.
        /// </summary>
        protected internal System.IO.FileStream _OpenFile(ref string fileName)
        {
            if (!System.IO.Path.IsPathRooted(fileName))
                fileName = string.IsNullOrEmpty(RT_Default) ? System.IO.Path.GetFullPath(fileName) : System.IO.Path.Combine(RT_Default, fileName);
            var access = m_fReadOnly ? System.IO.FileAccess.Read : System.IO.FileAccess.ReadWrite;
            var share = m_fShared ? System.IO.FileShare.ReadWrite : (m_fReadOnly ? System.IO.FileShare.Read : System.IO.FileShare.None);
            return new RddFileStream(fileName, access, share);
        }

        public virtual bool Open(DBOPENINFO lpdboi)
        {
            m_alias = lpdboi.sAlias;
            m_uiArea = lpdboi.uiArea;
            m_fShared = lpdboi.fShared;
            m_fReadOnly = lpdboi.fReadOnly;
            return true;
        }

        public virtual bool Create(DBOPENINFO lpdboi) => true;
        public virtual bool Close()
        {
            ClearRel();
            return true;
        }
        public virtual bool Flush() => true;

        // ---- moves ----
        public virtual bool GoTop() => false;
        public virtual bool GoBottom() => false;
        public virtual bool GoTo(uint ulRec) => false;
        public virtual bool GoToId(object lpitm) => GoTo(Convert.ToUInt32(lpitm));
        public virtual bool SkipRaw(int lCount) => false;

        /// <summary>Moves lCount records, one at a time, passing over records hidden by SET DELETED or the filter.</summary>
        public virtual bool Skip(int lCount)
        {
            bool ok = true;
            int dir = lCount < 0 ? -1 : 1;
            if (lCount == 0) return SkipRaw(0);
            for (int i = 0; ok && i < Math.Abs(lCount); i++)
            {
                ok = SkipRaw(dir) && SkipFilter(dir);
                if ((dir > 0 && m_fEof) || (dir < 0 && m_fBof)) break;
            }
            if (dir < 0) m_fEof = false; else m_fBof = false;
            return ok;
        }

        /// <summary>From the current record, moves in direction dir past records that SET DELETED or the filter hide.</summary>
        public virtual bool SkipFilter(int dir)
        {
            bool ok = true;
            dir = dir < 0 ? -1 : 1;
            while (ok)
            {
                bool eof = false, bof = false;
                Eof(ref eof);
                Bof(ref bof);
                if (eof || bof) break;
                bool hidden = false;
                if (RT_Deleted)
                {
                    bool deleted = false;
                    Deleted(ref deleted);
                    hidden = deleted;
                }
                if (!hidden && m_dbfi.fFilter && m_dbfi.itmCobExpr != null)
                {
                    ok = EvalBlock(m_dbfi.itmCobExpr);
                    hidden = ok && !(m_valResult is bool b && b);
                }
                if (!hidden) break;
                ok = SkipRaw(dir);
            }
            bool atBof = false;
            Bof(ref atBof);
            if (ok && atBof && dir < 0)
            {
                ok = GoTop();
                m_fBof = true;
            }
            return ok;
        }

        public virtual bool Bof(ref bool lpfStatus) { lpfStatus = m_fBof; return true; }
        public virtual bool Eof(ref bool lpfStatus) { lpfStatus = m_fEof; return true; }
        public virtual bool Found(ref bool lpfStatus) { lpfStatus = m_fFound; return true; }

        // ---- records and values ----
        public virtual bool Append(bool fReleaseLocks) => UnSupportedOp();
        public virtual bool AppendLock(LockMode uiMode) => UnSupportedOp();
        public virtual bool HeaderLock(LockMode uiMode) => UnSupportedOp();
        public virtual bool DeleteRecord() => UnSupportedOp();
        public virtual bool Recall() => UnSupportedOp();
        public virtual bool Deleted(ref bool lpfStatus) { lpfStatus = false; return true; }
        public virtual bool GetRec(ref byte[] record) => UnSupportedOp();
        public virtual bool PutRec(byte[] record) => UnSupportedOp();
        public virtual bool GetValue(uint uiIndex, ref object lpu) => UnSupportedOp();
        public virtual bool PutValue(uint index, object lpu) => UnSupportedOp();
        public virtual bool GetValueFile(uint uiIndex, string lpbFile) => UnSupportedOp();
        public virtual bool PutValueFile(uint index, string lpbFile) => UnSupportedOp();
        public virtual bool GetVarLen(uint uiIndex, ref uint lpdwLen) => UnSupportedOp();
        public virtual bool Reccount(ref uint lpdwCount) { lpdwCount = 0; return true; }
        public virtual bool Recno(ref object recno) { recno = 0u; return true; }
        public virtual bool GoCold() => true;
        public virtual bool GoHot() => true;
        public virtual bool Lock(ref DBLOCKINFO lpdblockInfo) => UnSupportedOp();
        public virtual bool Unlock(object recid) => true;
        public virtual bool Pack() => UnSupportedOp();
        public virtual bool PackRec(uint lRecno, ref bool lpfWritten) { lpfWritten = true; return true; }
        public virtual bool Zap() => UnSupportedOp();
        public virtual bool Sort(DBSORTINFO lpdbsi) => UnSupportedOp();
        public virtual bool Trans(DBTRANSINFO lpDbtri) => UnSupportedOp();
        public virtual bool TransRec(DBTRANSINFO lpdbtrInfo) => UnSupportedOp();

        public virtual bool Info(DBInfo uiOrdinal, ref object lpu)
        {
            switch (uiOrdinal)
            {
                case DBInfo.Shared: lpu = m_fShared; return true;
                case DBInfo.NetErr: lpu = RT_NetErr; return true;
                default: return UnSupportedOp();
            }
        }

        public virtual bool RecInfo(object oRecID, DBRecordInfo uiOrdinal, ref object oResult)
        {
            switch (uiOrdinal)
            {
                case DBRecordInfo.Deleted:
                    bool d = false;
                    bool ok = Deleted(ref d);
                    oResult = d;
                    return ok;
                case DBRecordInfo.RecNo:
                    return Recno(ref oResult);
                default:
                    return UnSupportedOp();
            }
        }

        public virtual bool SysName(ref string name)
        {
            name = GetType().Name;
            return true;
        }

        // ---- memo files ----
        public virtual bool OpenMemFile(string fileName) => true;
        public virtual bool CreateMemFile(DBOPENINFO lpdboi) => true;
        public virtual bool CloseMemFile() => true;

        // ---- orders ----
        public virtual bool OrderCondition(DBORDERCONDINFO lpdbOrdCondInfo) => UnSupportedOp();
        public virtual bool OrderCreate(DBORDERCREATEINFO lpdbocreateInfo) => UnSupportedOp();
        public virtual bool OrderDestroy(DBORDERINFO lpdbordInfo) => UnSupportedOp();
        public virtual bool OrderInfo(DBOrderInfo uiMsg, DBORDERINFO lpdbOrdInfo) => UnSupportedOp();
        public virtual bool OrderListAdd(DBORDERINFO lpdbordInfo, string lpstrFullPath) => UnSupportedOp();
        public virtual bool OrderListDelete(DBORDERINFO lpdbordInfo) => true;
        public virtual bool OrderListFocus(DBORDERINFO lpdbordInfo) => UnSupportedOp();
        public virtual bool OrderListRebuild() => true;
        public virtual bool Seek(DBSEEKINFO lpdbsi) => UnSupportedOp();

        // ---- filter, relations, codeblocks ----
        public virtual bool SetFilter(DBFILTERINFO lpdbfi)
        {
            m_dbfi.fFilter = lpdbfi != null && lpdbfi.itmCobExpr != null;
            m_dbfi.itmCobExpr = lpdbfi?.itmCobExpr;
            m_dbfi.abFilterText = lpdbfi?.abFilterText;
            return true;
        }

        public virtual bool ClearRel()
        {
            m_lpdbRelations.Clear();
            return true;
        }

        public virtual bool ForceRel() => true;
        public virtual bool RelEval(DBRELINFO lpdbri) => true;
        public virtual bool SyncChildren() => true;
        public virtual bool ChildStart(DBRELINFO lpdbri) => true;
        public virtual bool ChildEnd(DBRELINFO lpdbri) => true;
        public virtual bool ChildSync(DBRELINFO lpdbri) => true;

        /// <summary>Runs the block with no arguments and keeps its value in m_valResult.</summary>
        public virtual bool EvalBlock(ICodeblock lpitmBlock)
        {
            try
            {
                m_valResult = lpitmBlock.EvalBlock();
                return true;
            }
            catch (Exception e)
            {
                return PostError(GenCodes.EG_SYNTAX, SubCodes.ERDD_EXEC_SYNTAX, e);
            }
        }

        public virtual bool Compile(string expression)
        {
            m_valResult = SytarixRTFuncs.Functions.MCompile(expression);
            return m_valResult != null;
        }

        // ---- errors ----
        /// <summary>Records the error in the runtime's error record; the caller turns it into an Error. Always false.</summary>
        public virtual bool Error(ErrorInfo errorInfo, bool fRaise)
        {
            if (!ReferenceEquals(errorInfo, RT_ErrInfo))
            {
                var e = RT_ErrInfo;
                e.SubSystem = errorInfo.SubSystem; e.Severity = errorInfo.Severity; e.GenCode = errorInfo.GenCode;
                e.SubCode = errorInfo.SubCode; e.OsCode = errorInfo.OsCode; e.FileName = errorInfo.FileName;
                e.Operation = errorInfo.Operation; e.Description = errorInfo.Description; e.InnerExcept = errorInfo.InnerExcept;
                e.CanDefault = errorInfo.CanDefault; e.CanRetry = errorInfo.CanRetry; e.CanSubstitute = errorInfo.CanSubstitute; e.Tries = errorInfo.Tries;
            }
            return false;
        }

        protected ErrorInfo NewError(GenCodes gencode, SubCodes subcode, Exception e)
        {
            var er = RT_ErrInfo;
            er.Clear();
            string name = null;
            SysName(ref name);
            er.SubSystem = name;
            er.Severity = ES_ERROR;
            er.GenCode = (uint)gencode;
            er.SubCode = (uint)subcode;
            er.InnerExcept = e;
            er.Description = e?.Message;
            return er;
        }

        public virtual bool PostError(GenCodes gencode, SubCodes subcode) => Error(NewError(gencode, subcode, null), true);
        public virtual bool PostError(GenCodes gencode, SubCodes subcode, Exception e) => Error(NewError(gencode, subcode, e), true);
        public virtual bool PostError(GenCodes gencode, SubCodes subcode, string fileName)
        {
            var er = NewError(gencode, subcode, null);
            er.FileName = fileName;
            return Error(er, true);
        }

        public virtual bool PostArgumentError(SubCodes subcode) => PostArgumentError(subcode, null);

        public virtual bool PostArgumentError(SubCodes subcode, object arg)
        {
            var er = NewError(GenCodes.EG_ARG, subcode, null);
            er.Description = "Argument error: " + arg;
            return Error(er, true);
        }

        public virtual bool PostDatatypeError(SubCodes subcode) => Error(NewError(GenCodes.EG_DATATYPE, subcode, null), true);
        public virtual bool PostDatatypeError(SubCodes subcode, Type expected) => PostDatatypeError(subcode, expected, null);

        public virtual bool PostDatatypeError(SubCodes subcode, Type expected, object value)
        {
            var er = NewError(GenCodes.EG_DATATYPE, subcode, null);
            er.Description = "Data type error: " + (expected?.Name ?? "") + " expected, got " + (value?.GetType().Name ?? "NIL");
            return Error(er, true);
        }

        private bool UnSupportedOp() => PostError(GenCodes.EG_UNSUPPORTED, SubCodes.ERDD_UNSUPPORTED);
    }
}
