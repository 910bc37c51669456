/*
 * Adds NTX indexes on top of the DBF table driver. DBFNTX overrides navigation, seek, pack/zap and
 * order-management calls. It forwards them to the focused NtxOrder in an NtxOrderList, and uses
 * the base table when no order has focus. Each NtxOrder owns one index file of 1024-byte pages:
 * NtxHeader sits at offset 0, and NtxPage/NtxNode views of B-tree pages are cached in an
 * NtxPageList, with a stack of pages from the root to the current key. Edits reach the indexes
 * through GoHot, which captures each order's key, and GoCold, which moves entries before the base
 * writes the record. In shared mode each index access is bracketed by byte-range locks, and a
 * header version number tells a process when to drop its cached pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;

using Sytarix;
using LansaLin;
using LansaLin.Internal;
using Sytarix.Runtime;

#pragma warning disable 1591    // Missing XML comment for publicly visible type or member
#pragma warning disable 1574    // No matching references in file
#pragma warning disable 1572    // Parameter has no matching param tag in XML comment

namespace LansaLin
{
    /// <summary>
    /// Table work area that keeps up to 16 NTX orders in step with the DBF records. Public entry
    /// points that touch orders take lock(this), so one thread at a time moves the record pointer
    /// and the index page stacks together.
    /// </summary>
    public class DBFNTX : DBF
    {
        /// <summary>
        /// Size of the index header and of every index page. A page number in this code is a byte
        /// offset, so pages sit at multiples of 1024 and offset 0 is the header.
        /// </summary>
        const int NTXHEADER_SIZE = 1024;
        /// <summary>
        /// Longest order name stored in the header; NtxHeader.Write cuts longer names to this many
        /// bytes.
        /// </summary>
        const int MAX_ORDNAME_LEN = 12;
        /// <summary>
        /// Bytes re-read from the header after the first read: sign, version, root and free-page
        /// head (offsets 0 to 11).
        /// </summary>
        const int NTXHEADER_REFRESH_SIZE = 12;

        const int MAXNTXPAGES = 64;
        /// <summary>
        /// Bits OR-ed into the header Sign word. COND_INDEX marks conditional, descending or scoped
        /// orders and PARTIAL_INDEX scoped builds. NEW_LOCK_OFFSET and HP_LOCKING choose the
        /// locking scheme that Open reads back.
        /// </summary>
        const byte COND_INDEX = 0x01;
        const byte NTX_ID = 0x06;
        const byte PARTIAL_INDEX = 0x08;
        const byte NEW_LOCK_OFFSET = 0x10;
        const byte HP_LOCKING = 0x20;

        /// <summary>
        /// Byte offset of the exclusive index lock when NEW_LOCK_OFFSET is clear. With that bit set
        /// the offset is -1, which LockBytes casts to the last 32-bit position.
        /// </summary>
        const int NETBASE = 1000000000;		// base for NTX locks
        const int NET_END = -1;

        const uint NET_DB_END = 0x80000000;
        /// <summary>
        /// Slots in the page stack. Slot 0 is never used, and __Locate refuses to descend once the
        /// top reaches 19, so paths are at most 19 pages deep.
        /// </summary>
        const uint NTX_S_COUNT = 20;
        const uint ERR_READ_LOCK = 0x0001;
        const uint ERR_WRITE_LOCK = 0x0002;
        const uint ERR_READ_UNLOCK = 0x0003;
        const uint ERR_WRITE_UNLOCK = 0x0004;

        const int BUFF_SIZE = 0x0400;
        /// <summary>
        /// Most orders NtxOrderList.Add keeps open at once; a seventeenth open posts EG_LIMIT.
        /// </summary>
        const uint NTX_COUNT = 16;

        /// <summary>
        /// Filler bytes put after a short string seek key: MIN_BYTE for ascending and MAX_BYTE for
        /// descending orders. The search then lands on the first key that shares the prefix.
        /// </summary>
        const Byte MIN_BYTE = 0x01;
        const Byte MAX_BYTE = 0xFF;
        /// <summary>
        /// Longest key in bytes. Key buffers are allocated one byte longer, so a filler or
        /// terminator can follow a full-length key.
        /// </summary>
        const int MAX_KEY_LEN = 256;

        const int SPACES_SIZE = 1024;

        /// <summary>
        /// Byte-range layout for HP locking, addressed through bitwise complement so it lies near
        /// the top of the 32-bit offset space. Each tag has a one-byte gate followed by a lot of
        /// 1025 reader slots, so LOT_GATE(1) = 1026 + 1025 = 2051 and PARKING_LOT(1) = 2052.
        /// </summary>
        const int GATE_SIZE = 0x0001;
        const int LOT_SIZE = 0x0401;
        const int TOKEN_AREA = 0x0001;
        const int ROOT_GATE = 1026; // (LOT_SIZE + TOKEN_AREA);
        const int ROOT_LOT = 1027;

        /// <summary>
        /// Selectors for GetHPLockTries and IndLockOffSet: LOCK_FAIL picks the failure counter, and
        /// LOCK_PLOT picks the reader slot instead of the gate.
        /// </summary>
        const uint LOCK_ALL = 0x0000;
        const uint LOCK_FAIL = 0x0001;
        const uint LOCK_GATE = 0x0002;
        const uint LOCK_PLOT = 0x0003;

        /// <summary>
        /// Open orders of this area together with the 1-based focus.
        /// </summary>
        private NtxOrderList m_ntxList;

        /// <summary>
        /// Random slot picks LockInit makes before it scans slots in order.
        /// </summary>
        const int RANDOM_TRIES = 50;

        /// <summary>
        /// Number format with '.' as the decimal separator, used for numeric keys. The field is
        /// static, so all areas share it; each constructor replaces it, and __ValToStr rewrites its
        /// NumberDecimalDigits before each use.
        /// </summary>
        private static System.Globalization.NumberFormatInfo m_numberFormatInfo;

        #region Functions

        /// <summary>
        /// Only builds the empty order list bound to this area; orders arrive later through
        /// OrderListAdd or OrderCreate.
        /// </summary>
        public DBFNTX() : base()
        {
            m_ntxList = new NtxOrderList(this);
            m_numberFormatInfo = new System.Globalization.NumberFormatInfo();
            m_numberFormatInfo.NumberDecimalSeparator = ".";

        }

        /// <summary>
        /// Exposes the area's encoding so NtxNode.Key can turn key bytes back into text.
        /// </summary>
        public System.Text.Encoding Encoding
        {
            get { return m_encoding; }
        }
        /// <summary>
        /// In ANSI runtime mode Float fields are stored as the default field type before the base
        /// class adds the field.
        /// </summary>
        public override bool AddField(ref DBFFIELD lpfi)
        {
            if (RDDBase.RT_Ansi && (lpfi.fieldType == DBFFIELD.FieldType.Float))
                lpfi.fieldType = default(DBFFIELD.FieldType);
            return base.AddField(ref lpfi);
        }

        /// <summary>
        /// Closes and forgets every open order first, so pending key updates and index headers are
        /// written while the table file is still open.
        /// </summary>
        public override bool Close()
        {
            DBORDERINFO oi = new DBORDERINFO();
            oi.fAllTags = true;
            OrderListDelete(oi);
            return base.Close();
        }
        /// <summary>
        /// Creates the table and, in ANSI mode, sets bit 0x04 of the DBF header signature to record
        /// the ANSI collating sequence. The bit is set only when the base create succeeded.
        /// </summary>
        public override bool Create(DBOPENINFO lpdboi)
        {
            bool f = base.Create(lpdboi);
            if (RDDBase.RT_Ansi)
            {
                if (f)
                    m_header.Signature |= 0x04;		/* ANSI COLLATING SEQUENCE */
            }
            return f;
        }
        public override bool Open(DBOPENINFO lpdboi)
        {
            return base.Open(lpdboi);
        }

        /// <summary>
        /// Seeks only through the focused order. With no order it posts EG_NOORDER and returns
        /// false without moving.
        /// </summary>
        public override bool Seek(DBSEEKINFO lpdbsi)
        {
            bool res = false;
            NtxOrder lpNtxOrder;
            lock (this)
            {
                lpNtxOrder = m_ntxList.CurrentOrder;
                if (lpNtxOrder == null)
                    PostError(GenCodes.EG_NOORDER, SubCodes.ERDD_SEEK_NOORDER, null);
                else
                    res = lpNtxOrder.Seek(lpdbsi);
            }
            return res;
        }
        /// <summary>
        /// With an order in focus the bottom is its last key, or its bottom scope when one is set;
        /// otherwise it is the last physical record.
        /// </summary>
        public override bool GoBottom()
        {
            bool f = false;
            NtxOrder lpNtxOrder;
            lock (this)
            {
                lpNtxOrder = m_ntxList.CurrentOrder;

                if (lpNtxOrder == null)
                    f = base.GoBottom();
                else
                {
                    // process orders
                    f = lpNtxOrder.GoBottom();
                }
            }
            return f;
        }
        public override bool GoTo(uint lRec)
        {
            return base.GoTo(lRec);
        }
        /// <summary>
        /// With an order in focus the top is its first key, or its top scope; otherwise it is the
        /// first physical record.
        /// </summary>
        public override bool GoTop()
        {
            bool f = false;
            NtxOrder lpNtxOrder;
            lock (this)
            {
                lpNtxOrder = m_ntxList.CurrentOrder;

                if (lpNtxOrder == null)
                    f = base.GoTop();
                else
                {
                    // process orders
                    f = lpNtxOrder.GoTop();
                }
            }
            return f;
        }
        /// <summary>
        /// Moves lCount records in index order when an order has focus, otherwise physically. The
        /// order handles scopes, filters and the EOF phantom record.
        /// </summary>
        public override bool SkipRaw(int lCount)
        {
            bool f = false;
            NtxOrder lpNtxOrder;
            lock (this)
            {
                lpNtxOrder = m_ntxList.CurrentOrder;

                if (lpNtxOrder == null)
                    f = base.SkipRaw(lCount);
                else
                {
                    // process orders
                    f = lpNtxOrder.SkipRaw(lCount);
                }
            }
            return f;
        }
        /// <summary>
        /// Pack removes deleted records and renumbers the rest, so every order is emptied and
        /// rebuilt afterwards. The rebuild is skipped when the pack failed.
        /// </summary>
        public override bool Pack()
        {
            bool f = base.Pack();
            if (f) // rebuild orders
                f = this.OrderListRebuild();
            return f;
        }
        public override bool Sort(DBSORTINFO lpdbsi)
        {
            return base.Sort(lpdbsi);
        }
        /// <summary>
        /// Zap empties the table; the rebuild then leaves each order with a single empty root page.
        /// </summary>
        public override bool Zap()
        {
            bool f = base.Zap();
            if (f) // rebuild orders
                f = this.OrderListRebuild();
            return f;
        }
        /// <summary>
        /// Creates a new index file and makes it the focused order. Per NtxOrder.Create, a
        /// non-scoped create first closes every open order.
        /// </summary>
        public override bool OrderCreate(DBORDERCREATEINFO lpdbocreateInfo)
        {
            return m_ntxList.Create(lpdbocreateInfo);
        }
        public override bool OrderDestroy(DBORDERINFO lpdbordInfo)
        {
            return base.OrderDestroy(lpdbordInfo);
        }
        /// <summary>
        /// GoCold first, so a pending record change is written to the existing indexes before the
        /// list changes.
        /// </summary>
        public override bool OrderListAdd(DBORDERINFO lpdbordInfo, string lpstrFullPath)
        {
            bool f;
            lock (this)
            {
                GoCold();
                f = m_ntxList.Add(lpdbordInfo, lpstrFullPath);
            }
            return f;
        }
        /// <summary>
        /// Closes all orders whatever lpdbordInfo holds, since NtxOrderList.Delete does not read
        /// it.
        /// </summary>
        public override bool OrderListDelete(DBORDERINFO lpdbordInfo)
        {
            bool f;
            lock (this)
            {
                GoCold();
                f = m_ntxList.Delete(lpdbordInfo);
            }
            return f;
        }
        /// <summary>
        /// SetFocus returns the previous order's name and bag in lpdbordInfo and then selects the
        /// order named or numbered by itmOrder.
        /// </summary>
        public override bool OrderListFocus(DBORDERINFO lpdbordInfo)
        {
            bool f;
            lock (this)
            {
                GoCold();
                f = m_ntxList.SetFocus(lpdbordInfo);
            }
            return f;
        }
        /// <summary>
        /// Empties and refills every open order from the current table contents.
        /// </summary>
        public override bool OrderListRebuild()
        {
            bool f;
            lock (this)
            {
                GoCold();
                f = m_ntxList.Rebuild();
            }
            return f;
        }

        public override bool EvalBlock(ICodeblock lpitmBlock)
        {
            return base.EvalBlock(lpitmBlock);
        }
        public override bool ForceRel()
        {
            return base.ForceRel();
        }

        /// <summary>
        /// Driver name; __GenError copies it into SubSystem of every error it builds.
        /// </summary>
        public override bool SysName(ref string name)
        {
            name = "DBFNTX";
            return true;
        }
        #region Internals
        public bool readDbHeader()
        {
            return true;
        }
        /// <summary>
        /// Writes the table, then commits every index to disk. The value returned is the index
        /// commit's result, because it overwrites the base result.
        /// </summary>
        public override bool Flush()
        {
            bool res = true;
            lock (this)
            {
                res = base.Flush();
                res = m_ntxList.Flush();
            }
            return res;
        }
        /// <summary>
        /// Runs only while the record buffer is hot. Index keys are updated first, because
        /// NtxOrder.GoCold does nothing once HotBuffer is false. Only when every order succeeds
        /// does the base write the record; a failed key update stores false in RT_NetErr.
        /// </summary>
        public override bool GoCold()
        {
            bool res = true;
            lock (this)
            {
                if (this.HotBuffer)
                {
                    res = m_ntxList.GoCold();
                    if (res)
                        res = base.GoCold();
                    else
                        RDDBase.RT_NetErr = res;
                }
            }
            return res;
        }
        /// <summary>
        /// The base GoHot first makes the buffer editable. Then every order saves its key for the
        /// current record, so GoCold can find and remove the old entry after the edit.
        /// </summary>
        public override bool GoHot()
        {
            bool res = true;
            lock (this)
            {
                res = base.GoHot();
                if (res)
                    res = m_ntxList.GoHot();
            }
            return res;
        }


#pragma warning disable 1591
        /// <summary>
        /// Clears the shared RT_ErrInfo object and fills it with this driver's name, error
        /// severity, codes and file. Callers that adjust the returned object are changing that
        /// shared instance.
        /// </summary>
        internal ErrorInfo __GenError(GenCodes gencode, SubCodes subcode, string strFileName)
        {
            ErrorInfo errorinfo = RDDBase.RT_ErrInfo;
            errorinfo.Clear();
            this.SysName(ref errorinfo.SubSystem);
            errorinfo.Severity = ES_ERROR;
            errorinfo.GenCode = (uint)gencode;
            errorinfo.SubCode = (uint)subcode;
            errorinfo.FileName = strFileName;
            return errorinfo;
        }
        /// <summary>
        /// Builds the error but does not raise it; callers decide whether to pass it to Error.
        /// </summary>
        internal ErrorInfo PostError(GenCodes gencode, SubCodes subcode, string strFileName)
        {
            return __GenError(gencode, subcode, strFileName);
        }

        /// <summary>
        /// Posts EG_UNSUPPORTED through the base class and returns false, so callers can return
        /// this result directly.
        /// </summary>
        internal bool UnSupported()
        {
            base.PostError(GenCodes.EG_UNSUPPORTED, SubCodes.ERDD_UNSUPPORTED);
            return false;
        }

        /// <summary>
        /// Raises the error at once through Error, with no retry or default allowed, and returns
        /// that call's result.
        /// </summary>
        internal bool __IError(GenCodes uiCode, SubCodes uiSubCode, String strFileName)
        {
            ErrorInfo er = __GenError(uiCode, uiSubCode, strFileName);
            er.Severity = ES_ERROR;
            er.CanDefault = false;
            er.CanRetry = false;
            er.Tries = 1;
            return Error(er, true);
        }
        /// <summary>
        /// Compares the first uiLen bytes of two keys with the runtime string comparison. All key
        /// order in the B-tree follows the sign of this result.
        /// </summary>
        internal static int TCMP(Byte[] lhs, Byte[] rhs, int uiLen)
        {
            return Sytarix.Runtime.State.StringCompare(lhs, rhs, (uint)uiLen);
        }

        /// <summary>
        /// Folds a key value into the kinds the index knows. Null becomes Empty, runtime dates
        /// become DateTime, and runtime floats plus UInt32, 64-bit and floating types become
        /// Double. SByte through Int32 become Int32. Any other type code, such as Decimal or Char,
        /// passes through unchanged.
        /// </summary>
        private static TypeCode GetTypeCode(object oValue)
        {
            TypeCode res;
            if (oValue == null)
            {
                res = TypeCode.Empty;
            }
            else
            {
                if (oValue is IDate)
                {
                    res = TypeCode.DateTime;
                }
                else if (oValue is IFloat)
                {
                    res = TypeCode.Double;
                }
                else
                {
                    res = Type.GetTypeCode(oValue.GetType());
                    switch (res)
                    {
                        case TypeCode.SByte:
                        case TypeCode.Byte:
                        case TypeCode.Int16:
                        case TypeCode.UInt16:
                        case TypeCode.Int32: res = TypeCode.Int32; break;
                        case TypeCode.UInt32:
                        case TypeCode.Int64:
                        case TypeCode.UInt64:
                        case TypeCode.Single:
                        case TypeCode.Double: res = TypeCode.Double; break;
                        case TypeCode.Boolean: res = TypeCode.Boolean; break;
                        case TypeCode.String: res = TypeCode.String; break;
                        case TypeCode.DateTime: res = TypeCode.DateTime; break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Rewrites a right-aligned numeric key in place so byte order equals numeric order.
        /// Leading blanks become '0'. For a negative value every byte up to the '-' becomes ',',
        /// and each later byte b becomes 92 - b ('\\' is 92), so '0'..'9' map to 44..35 and '.'
        /// stays 46. E.g. ' -5.0' (length 5, 1 decimal) becomes ',,' then bytes 39, 46, 44, which
        /// sorts below any non-negative key.
        /// </summary>
        static void __DigiTran(byte[] lpbStr, uint uiLen, uint uiDec)
        {
            uint i;
            for (i = 0; (i < uiLen) && (lpbStr[i] == ' '); ++i)
                lpbStr[i] = (byte)'0';
            // An all-blank value becomes zeros with the decimal point put back at uiLen - uiDec -
            // 1, e.g. '00.00' for length 5 with 2 decimals.
            if (i == uiLen)
            {
                if (uiDec != 0)
                    lpbStr[uiLen - uiDec - 1] = (byte)'.';
                return;
            }
            if ((lpbStr[uiLen - 1] < (byte)'0') || (lpbStr[uiLen - 1] > (byte)'9')
                            || ((uiDec != 0) && lpbStr[uiLen - uiDec - 1] != '.'))
            {
                for (i = 0; (i < uiLen) && (lpbStr[i] == ' '); ++i)
                    lpbStr[i] = (byte)'0';
            }
            if (lpbStr[i] == (byte)'-')
            {
                ++i;
                for (uint j = 0; j < i; ++j)
                    lpbStr[j] = (byte)',';
                for (; (i < uiLen); ++i)
                    lpbStr[i] = (byte)('\\' - lpbStr[i]);
            }
        }
        #endregion
#pragma warning restore 1591

        #region Override functions
        /// <summary>
        /// Answers the memo extension and the driver version here; every other info code goes to
        /// the base DBF.
        /// </summary>
        public override bool Info(DBInfo uiOrdinal, ref object lpu)
        {
            bool result = true;
            switch (uiOrdinal)
            {
                case DBInfo.DBI_MEMOEXT:
                    lpu = ".DBT";
                    break;
                case DBInfo.DBI_RDD_VERSION:
                    lpu = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    break;
                default:
                    result = base.Info(uiOrdinal, ref lpu);
                    break;
            }
            return result;
        }

        /// <summary>
        /// With an order in focus, DBRI_RECNO reports the record's 1-based position in index order
        /// from __RecPos rather than its physical number. All other cases, and the no-order case,
        /// use the base.
        /// </summary>
        public override bool RecInfo(object iRecID, DBRecordInfo uiOrdinal, ref object lptmResult)
        {
            bool result = true;
            switch (uiOrdinal)
            {
                case DBRecordInfo.DBRI_RECNO:
                    NtxOrder ntxOrder = m_ntxList.CurrentOrder;
                    if (ntxOrder != null)
                    {
                        uint recPos = 0;
                        result = ntxOrder.__RecPos(ref recPos);
                        if (result)
                            lptmResult = recPos;
                        return result;
                    }
                    break;
                default:
                    break;
            }

            result = base.RecInfo(iRecID, uiOrdinal, ref lptmResult);
            return result;
        }

        /// <summary>
        /// iFocus is the 1-based order number FindOrder resolves from itmOrder, where null means
        /// the focused order. A miss falls back to the focused order. Any message whose order is
        /// still null leaves itmResult untouched.
        /// </summary>
        public override bool OrderInfo(DBOrderInfo uiMsg, DBORDERINFO lpdbOrdInfo)
        {
            bool result = true;
            uint uiRecord = 0;
            NtxOrder lpOrder = null;
            int iFocus = m_ntxList.FindOrder(lpdbOrdInfo.itmOrder);

            if (iFocus > 0)
                lpOrder = m_ntxList[iFocus - 1];
            else
                lpOrder = m_ntxList.CurrentOrder;
            switch (uiMsg)
            {
                case DBOrderInfo.DBOI_CONDITION:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_strForExpr;
                    break;
                case DBOrderInfo.DBOI_EXPRESSION:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_strKeyExpr;
                    break;
                case DBOrderInfo.DBOI_ORDERCOUNT:
                    lpdbOrdInfo.itmResult = m_ntxList.Count;
                    break;
                // Without an order the position is the physical record number.
                case DBOrderInfo.DBOI_POSITION:
                    if (lpOrder == null)
                        lpdbOrdInfo.itmResult = m_lRecno;
                    else
                    {
                        result = lpOrder.__RecPos(ref uiRecord);
                        if (result)
                            lpdbOrdInfo.itmResult = uiRecord;
                    }
                    break;
                // uiRecord starts at 0, so with no order the reported count is 0. A failed count
                // leaves the 0 stored just before the call.
                case DBOrderInfo.DBOI_KEYCOUNT:
                    uiRecord = 0;
                    if (lpOrder != null)
                    {
                        lpdbOrdInfo.itmResult = 0;
                        result = lpOrder.__CountRecs(ref uiRecord);
                    }
                    if (result)
                        lpdbOrdInfo.itmResult = uiRecord;
                    break;
                case DBOrderInfo.DBOI_NUMBER:
                    lpdbOrdInfo.itmResult = iFocus;
                    break;

                case DBOrderInfo.DBOI_BAGEXT:
                    lpdbOrdInfo.itmResult = ".NTX";
                    break;
                case DBOrderInfo.DBOI_FULLPATH:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_strFileName;
                    break;
                case DBOrderInfo.DBOI_BAGNAME:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = System.IO.Path.GetFileNameWithoutExtension(lpOrder.m_strFileName);
                    break;
                case DBOrderInfo.DBOI_NAME:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_Hdr.OrdName;
                    break;
                case DBOrderInfo.DBOI_FILEHANDLE:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_FileStream;
                    break;
                case DBOrderInfo.DBOI_ISDESC:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_fDescending;
                    break;
                case DBOrderInfo.DBOI_ISCOND:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_fConditional;
                    break;
                case DBOrderInfo.DBOI_KEYTYPE:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_uiKeyType;
                    break;
                case DBOrderInfo.DBOI_KEYSIZE:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_uiKeySize;
                    break;
                case DBOrderInfo.DBOI_KEYDEC:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_uiKeyDec;
                    break;
                case DBOrderInfo.DBOI_HPLOCKING:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_fHPLocking;
                    break;
                case DBOrderInfo.DBOI_UNIQUE:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_fUnique;
                    break;

                case DBOrderInfo.DBOI_LOCKOFFSET:
                    if (lpOrder != null)
                        lpdbOrdInfo.itmResult = lpOrder.m_lockInfo.lLockOffset;
                    break;
                // Swaps the key codeblock. The old block is returned in itmResult, and a non-null
                // itmResult on entry becomes the new one.
                case DBOrderInfo.DBOI_SETCODEBLOCK:
                    if (lpOrder != null)
                    {
                        object itmRetVal = lpOrder.m_itmCobExpr;
                        if (lpdbOrdInfo.itmResult != null)
                            lpOrder.m_itmCobExpr = (ICodeblock)lpdbOrdInfo.itmResult;
                        lpdbOrdInfo.itmResult = itmRetVal;
                    }
                    break;
                // Evaluates the key expression for the current record and returns the raw value,
                // not the converted key bytes.
                case DBOrderInfo.DBOI_KEYVAL:
                    if (lpOrder != null)
                    {
                        result = this.EvalBlock(lpOrder.m_itmCobExpr);
                        if (result)
                            lpdbOrdInfo.itmResult = m_valResult;
                    }
                    break;

                // A non-null itmResult sets the top scope; the current scope value is returned in
                // either case.
                case DBOrderInfo.DBOI_SCOPETOP:
                    if (lpOrder != null)
                    {
                        if (lpdbOrdInfo.itmResult != null)
                            lpOrder.SetOrderScope(lpdbOrdInfo.itmResult, DBOrderInfo.DBOI_SCOPETOP);
                        lpdbOrdInfo.itmResult = lpOrder.m_itmTopScope;
                    }
                    break;
                case DBOrderInfo.DBOI_SCOPEBOTTOM:
                    if (lpOrder != null)
                    {
                        if (lpdbOrdInfo.itmResult != null)
                            lpOrder.SetOrderScope(lpdbOrdInfo.itmResult, DBOrderInfo.DBOI_SCOPEBOTTOM);
                        lpdbOrdInfo.itmResult = lpOrder.m_itmBottomScope;
                    }
                    break;
                // Clearing a scope drops both the flag and the stored value; the converted key
                // bytes stay but are no longer consulted.
                case DBOrderInfo.DBOI_SCOPETOPCLEAR:
                    if (lpOrder != null)
                    {
                        lpOrder.m_fTopScope = false;
                        lpOrder.m_itmTopScope = null;
                    }
                    break;
                case DBOrderInfo.DBOI_SCOPEBOTTOMCLEAR:
                    if (lpOrder != null)
                    {
                        lpOrder.m_fBottomScope = false;
                        lpOrder.m_itmBottomScope = null;
                    }
                    break;
                default:
                    result = base.OrderInfo(uiMsg, lpdbOrdInfo);
                    break;
            }

            return result;
        }
        #endregion
        #region Statics
        /// <summary>
        /// Gate byte of a lock tag before complement: 1026 + 1025 * tag, so tag 1 gives 2051.
        /// </summary>
        static int LOT_GATE(int liTag)
        {
            int liRes = ROOT_GATE + LOT_SIZE * liTag;
            return liRes;
        }
        /// <summary>
        /// First reader slot of a tag before complement: 1027 + 1025 * tag, so tag 1 gives 2052. A
        /// process's slot byte is this plus its liSpace.
        /// </summary>
        static int PARKING_LOT(int liTag)
        {
            int liRes = ROOT_LOT + LOT_SIZE * liTag;
            return liRes;
        }
        /// <summary>
        /// Returns 0 in every case; LockInit passes the value to DOSERR_SHARING.
        /// </summary>
        static uint GETTXERROR()
        {
            return 0;
        }


        /// <summary>
        /// True for error codes 0x20 and 0x21, the two codes LockInit treats as a slot already
        /// taken and retries.
        /// </summary>
        static bool DOSERR_SHARING(uint uiErorr)
        {
            return (((uiErorr == 0x0020L) || (uiErorr == 0x0021L)));
        }

        #endregion
        #endregion
        /// <summary>
        /// One open NTX index file. It holds the header state, a B-tree page cache, a root-to-leaf
        /// page stack for the current key, the scopes and the lock bookkeeping for shared use. It
        /// implements IRddSortWriter so the bulk sorter can stream sorted keys into __PlaceItem.
        /// </summary>
        internal class NtxOrder : IRddSortWriter
        {
            #region Fields
            /// <summary>
            /// Index file stream. It is also stored in m_lockInfo.hfTag and captured by the page
            /// list and each page when they are created, so a new stream needs a new NtxPageList.
            /// </summary>
            internal System.IO.FileStream m_FileStream;
            internal System.Text.Encoding m_encoding;
            internal bool m_fShared;
            internal bool m_fHot;
            internal bool m_fUnique;
            internal bool m_fConditional;
            internal bool m_fDescending;

            internal bool m_fPartial;

            /// <summary>
            /// Field index when the key expression is exactly one field name (case-insensitive),
            /// otherwise -1. __ICreate uses it to copy raw field bytes instead of evaluating the
            /// expression.
            /// </summary>
            internal int m_iSingleField;

            /// <summary>
            /// Compiled key expression. It is evaluated against the area's current record, and the
            /// result is read back from m_valResult.
            /// </summary>
            internal ICodeblock m_itmCobExpr;
            /// <summary>
            /// Compiled FOR condition; it is evaluated only when m_fConditional is set.
            /// </summary>
            internal ICodeblock m_itmCobFor;
            internal ICodeblock m_itmToString;
            internal string m_strKeyExpr;
            internal string m_strForExpr;
            /// <summary>
            /// Record number whose key is held in m_abKnownKey. A value of 0 means no key is known,
            /// so __KeySave must evaluate again.
            /// </summary>
            internal uint m_lKnownRec;
            /// <summary>
            /// Key bytes of m_lKnownRec as stored in the index. __KeyUpdate compares the new key
            /// with it to decide whether the entry must move.
            /// </summary>
            internal byte[] m_abKnownKey;
            /// <summary>
            /// Scratch buffer for freshly converted keys, used in updates, seek comparisons and
            /// scope checks.
            /// </summary>
            internal byte[] m_abNewKey;
            internal int m_uiNewKeyLen;

            /// <summary>
            /// Header update counter. It is bumped on each shared write, so other processes notice
            /// the change in __GetHeader.
            /// </summary>
            internal ushort m_uiVersion;
            /// <summary>
            /// Head of the free-page chain. A freed page stores the next free page in its node 0
            /// PageNo. A value of 0 means the chain is empty, and AllocPage then appends.
            /// </summary>
            internal long m_lNextPage;
            internal uint m_uiSelection;

            /// <summary>
            /// Bytes per entry: 4 for the child page, 4 for the record number, then the key. It is
            /// always key size + 8.
            /// </summary>
            internal int m_uiEntrySize;
            internal TypeCode m_uiKeyType;
            internal int m_uiKeySize;
            internal int m_uiKeyDec;
            /// <summary>
            /// Keys per page, and half of that. After a delete, a page left with fewer than
            /// m_uiHalfPage keys is rebalanced.
            /// </summary>
            internal int m_uiMaxEntry;
            internal int m_uiHalfPage;
            /// <summary>
            /// Top of m_ntxStack. A value of 0 means there is no current position, so next/previous
            /// key calls return 0 until a __Locate rebuilds the path.
            /// </summary>
            internal uint m_uiTop;
            internal long m_lRoot;
            /// <summary>
            /// Current end of the file in bytes; AllocPage appends new pages here when the free
            /// chain is empty.
            /// </summary>
            internal long m_lFileSize;
            /// <summary>
            /// Path from the root (slot 1) to the current entry. Each slot holds the page offset,
            /// the position within the page and the page's key count.
            /// </summary>
            internal NtxStack[] m_ntxStack;

            internal bool m_fHPLocking;
            /// <summary>
            /// Nesting counters for read and write locks; only the moves from 0 to 1 and from 1 to
            /// 0 touch the file.
            /// </summary>
            internal uint m_uiReadLocks;
            internal uint m_uiWriteLocks;
            internal NtxLockInfo m_lockInfo;

            internal string m_strOrderName;
            internal string m_strFileName;

            internal bool m_fAnsi;

            internal bool m_fTopScope;
            internal bool m_fBottomScope;

            /// <summary>
            /// Scope bounds converted to key bytes. Comparisons use m_nTopScopeSize and
            /// m_nBottomScopeSize, the converted lengths, so a short string scope acts as a prefix.
            /// </summary>
            internal byte[] m_abTopScope;
            internal byte[] m_abBottomScope;

            internal object m_itmTopScope;
            internal object m_itmBottomScope;

            internal int m_nTopScopeSize;
            internal int m_nBottomScopeSize;

            internal DBFNTX m_Area;
            internal NtxHeader m_Hdr;
            /// <summary>
            /// Carrier node for the bulk build: SortWriter loads each sorted key into it, and
            /// __PlaceItem copies it into the level pages.
            /// </summary>
            internal NtxNode m_lpNode;
            internal NtxPageList m_PageList;
            #endregion
            #region Locals
            /// <summary>
            /// Level pages of the bulk build, from the leaves up; they exist only while __ICreate
            /// runs.
            /// </summary>
            NtxLevel[] m_lpLevels;
            uint m_uiLevelCount;
            /// <summary>
            /// Carrier for the key being inserted or promoted. __AddKey reads it, and splits,
            /// deletes and rebalancing overwrite it with the separator that moves between pages.
            /// </summary>
            NtxNode m_nodeMid;
            /// <summary>
            /// Next page number of the bulk build. Page n is written at n * 1024, starting at 1,
            /// right after the header.
            /// </summary>
            int m_lOutPageNo;
            #endregion
            #region Statics
            /// <summary>
            /// Lock retry counters shared by all orders; LockInit zeroes them and GetHPLockTries
            /// reads them.
            /// </summary>
            static uint m_dwAllTries;
            static uint m_dwFailTries;
            #endregion
            /// <summary>
            /// Common setup: key buffers one byte longer than MAX_KEY_LEN, a fresh header and lock
            /// info, and 20 preallocated stack slots so stack code never meets a null slot.
            /// </summary>
            private void __Init(DBFNTX area)
            {
                m_abKnownKey = new byte[MAX_KEY_LEN + 1];
                m_abNewKey = new byte[MAX_KEY_LEN + 1];
                m_strFileName = null;
                m_FileStream = null;
                m_Area = area;
                m_Hdr = new NtxHeader();
                m_lockInfo = new NtxLockInfo();
                m_ntxStack = new NtxStack[NTX_S_COUNT];
                m_encoding = area.Encoding;
                for (int i = 0; i < NTX_S_COUNT; ++i)
                    m_ntxStack[i] = new NtxStack();
            }

            #region New
            public NtxOrder(DBFNTX area)
            {
                __Init(area);
            }

            /// <summary>
            /// Only remembers the path; Open must run before the order is used.
            /// </summary>
            public NtxOrder(DBFNTX area, DBORDERINFO lpdbordInfo, string lpstrFullPath)
            {
                __Init(area);

                m_strFileName = lpstrFullPath;
            }
            #endregion

            #region New
            /// <summary>
            /// Opens an existing index and returns false after posting an error on any failure. It
            /// fixes the name and folder, then reads and checks the header. It compiles the key and
            /// FOR expressions and evaluates them at record 1 to learn the key type and reject
            /// expressions that fail. Finally it copies the header geometry into fields and sets up
            /// locking.
            /// </summary>
            public bool Open(DBORDERINFO lpdbordInfo)
            {
                bool f = false;
                // Pending record changes must reach the other orders before record 1 is loaded for
                // the test evaluations below.
                m_Area.GoCold();

                // determine dirty open vs full name open
                if (m_strFileName == m_strFileName.ToUpper())
                    m_strFileName = System.IO.Path.ChangeExtension(m_strFileName, ".NTX");
                else
                    m_strFileName = System.IO.Path.ChangeExtension(m_strFileName, ".ntx");

                // check directory - target DBF dir overrides current NTX dir
                if (System.IO.Path.GetDirectoryName(m_strFileName).Length == 0)
                    m_strFileName = System.IO.Path.GetDirectoryName(m_Area.m_fileName) + System.IO.Path.DirectorySeparatorChar + m_strFileName;

                m_FileStream = m_Area._OpenFile(ref m_strFileName);
                if (m_FileStream == null)
                {
                    m_Area.PostError(GenCodes.EG_OPEN, SubCodes.ERDD_OPEN_ORDER, m_strFileName);
                    return false;
                }

                // read existing index header, or set defaults
                if (!m_Hdr.Read(m_FileStream) || !__HeaderInRange())
                {
                    m_Area.PostError(GenCodes.EG_OPEN, SubCodes.ERDD_OPEN_ORDER, m_strFileName);
                    return false;
                }

                m_PageList = new NtxPageList(this);
                m_fAnsi = m_Area.m_fAnsi;
                m_strKeyExpr = m_Hdr.KeyExpr;
                m_strForExpr = m_Hdr.ForExpr;

                // only to evaluate key for typing
                if (m_Area.Compile(m_strKeyExpr))
                    m_itmCobExpr = (ICodeblock)m_Area.m_valResult;
                else
                {
                    m_Area.PostError(GenCodes.EG_SYNTAX, SubCodes.ERDD_EXEC_SYNTAX, "DBFNTX.Compile");
                    return false;
                }
                m_Area.GoTo(1);
                m_fConditional = false;
                if (!m_Area.EvalBlock(m_itmCobExpr))
                {
                    m_Area.PostError(GenCodes.EG_SYNTAX, SubCodes.ERDD_EXEC_SYNTAX, "DBFNTX.Compile");
                    return false;
                }
                // Only the type is kept here; key size and decimals come from the header.
                m_uiKeyType = GetTypeCode(m_Area.m_valResult);
                if (m_strForExpr.Length > 0)
                {
                    if (m_Area.Compile(m_Hdr.ForExpr))
                        m_itmCobFor = (ICodeblock)m_Area.m_valResult;
                    else
                    {
                        m_Area.PostError(GenCodes.EG_SYNTAX, SubCodes.ERDD_EXEC_SYNTAX, "DBFNTX.Compile");
                        return false;
                    }
                    m_Area.GoTo(1);
                    if (!m_Area.EvalBlock(m_itmCobFor))
                    {
                        m_Area.PostError(GenCodes.EG_SYNTAX, SubCodes.ERDD_EXEC_SYNTAX, "DBFNTX.Compile");
                        return false;
                    }
                    m_fConditional = true;
                }
                m_iSingleField = -1;
                for (int i = 0; i < m_Area.m_fields.Length; i++)
                {
                    if (String.Compare(m_strKeyExpr, m_Area.m_fields[i].fieldName, true) == 0)
                    {
                        m_iSingleField = i;
                        break;
                    }
                }
                m_fShared = m_Area.m_fShared;

                // get file size for append
                m_lFileSize = m_FileStream.Seek(0, System.IO.SeekOrigin.End);

                // init object state
                m_fHot = false;
                // No path exists yet; the first navigation call rebuilds it with __Locate.
                ClearStack();

                // progging convenience
                m_uiEntrySize = m_Hdr.EntrySize;
                m_uiKeySize = m_Hdr.KeySize;
                m_uiKeyDec = m_Hdr.KeyDec;
                m_uiMaxEntry = m_Hdr.MaxEntry;
                m_uiHalfPage = m_Hdr.HalfPage;
                m_uiVersion = m_Hdr.Version;
                m_lRoot = m_Hdr.Root;
                m_lNextPage = m_Hdr.NextPage;
                m_fUnique = m_Hdr.Unique;
                m_fDescending = m_Hdr.Descend;
                // Working nodes sized to this order's key length.
                m_nodeMid = new NtxNode(m_uiKeySize, m_Area);
                m_lpNode = new NtxNode(m_uiKeySize, m_Area);
                // set defaults file name
                if (string.IsNullOrEmpty(m_Hdr.OrdName))
                {
                    m_strOrderName = System.IO.Path.GetFileNameWithoutExtension(
                            m_strFileName);
                }
                else
                {
                    m_strOrderName = m_Hdr.OrdName.ToUpper();
                }
                // Header bits choose the locking scheme. HP_LOCKING turns on gate/slot locking,
                // and NEW_LOCK_OFFSET moves the exclusive lock byte from NETBASE to offset -1.
                if ((m_Hdr.Sign & HP_LOCKING) != 0)
                    m_fHPLocking = true;
                m_lockInfo.hfTag = m_FileStream;
                m_lockInfo.liTag = 1;
                m_lockInfo.uiRetries = RT_LockRetries;
                if ((m_Hdr.Sign & NEW_LOCK_OFFSET) != 0)
                    m_lockInfo.lLockOffset = -1;
                else
                    m_lockInfo.lLockOffset = NETBASE;

                // everything is open - try to init, exit handling locks...
                f = true;
                // A shared HP order must claim a reader slot first. LockInit is retried for as
                // long as the error handler returns false, and a true answer from the handler ends
                // the loop with f true.
                if (m_fHPLocking && m_fShared)
                {
                    do
                    {
                        if (!LockInit())
                        {
                            ErrorInfo er = m_Area.__GenError(GenCodes.EG_LOCK, SubCodes.ERDD_POSTLOCK, m_strFileName);
                            f = m_Area.Error(er, false);
                        }

                    } while (!f);
                }
                if (!f)
                {
                    Flush();
                    Close();
                }
                return f;
            }
            #endregion

            #region Properties
            public String Expression
            {
                get { return m_strKeyExpr; }
            }
            public String Condition
            {
                get { return m_strForExpr; }
            }
            public String FileName
            {
                get { return m_strFileName; }
            }
            public String OrderName
            {
                get { return m_strOrderName; }
            }
            #endregion
            #region Destructing
            /// <summary>
            /// After an explicit Close the stream is already null, so the Flush inside Close skips
            /// writing.
            /// </summary>
            ~NtxOrder()
            {
                Close();
            }
            #endregion
            #region Methods
            #region New
            /// <summary>
            /// Writes cached pages and the header only for an exclusive order with changes; shared
            /// orders write in __KeyUpdate while holding the write lock. GoCold runs first, so the
            /// current record's key is already in the pages being written.
            /// </summary>
            public bool Flush()
            {
                if (!m_fShared && m_fHot && m_FileStream != null)
                {
                    GoCold();
                    m_PageList.Flush(true);
                    m_Hdr.Version = 1;
                    m_Hdr.NextPage = (uint)m_lNextPage;
                    m_Hdr.Root = (uint)m_lRoot;
                    m_Hdr.Write(m_FileStream);
                    m_FileStream.Flush();
                    m_fHot = false;
                }
                return true;
            }

            /// <summary>
            /// Writes the header for an exclusive order with changes and always forces the stream
            /// to disk with Flush(true). NtxOrderList.Flush and Rebuild call it for every order.
            /// </summary>
            public bool Commit()
            {
                bool f = false;
                GoCold();

                if (!m_fShared && m_fHot)
                {
                    m_Hdr.Version = 1;
                    m_Hdr.NextPage = (uint)m_lNextPage;
                    m_Hdr.Root = (uint)m_lRoot;
                    m_Hdr.Write(m_FileStream);
                }
                m_FileStream.Flush(true);
                f = true;

                return f;
            }

            /// <summary>
            /// Flushes, releases the reader slot of a shared HP order, then closes the file. The
            /// finally block clears the HP flag and the stream even if the unlock or close throws,
            /// so a second Close does nothing.
            /// </summary>
            public bool Close()
            {
                Flush();
                try
                {
                    if (m_fShared && m_fHPLocking)
                        LockExit();
                    if (m_FileStream != null)
                    {
                        m_FileStream.Close();
                        m_FileStream = null;
                    }
                }
                finally
                {
                    m_fHPLocking = false;
                    m_FileStream = null;
                }
                return true;
            }

            /// <summary>
            /// Updates this order's key for the current record only while the area's buffer is hot.
            /// This is why DBFNTX.GoCold calls the orders before the base.
            /// </summary>
            public bool GoCold()
            {
                return !m_Area.HotBuffer
                    || __KeyUpdate(m_Area.m_lRecno, m_Area.m_fNewRecord);
            }
            /// <summary>
            /// Moves the entry of lRecord after an edit (fNew false) or adds one for a new record
            /// (fNew true). It takes the write lock when shared, evaluates FOR and key, deletes the
            /// old entry found through m_abKnownKey when needed, inserts the new key and remembers
            /// it. iErrPos is 0 when done, 1 when an expression failed (state is still written), 2
            /// when locking failed.
            /// </summary>
            public bool __KeyUpdate(uint lRecord, bool fNew)
            {
                bool fCurNew = true;
                uint ulRelOnRecord = 0;
                bool fRelock = true;
                uint uiReadLocks;
                int iErrPos;
                do  /* any break and error posts */
                {
                    fRelock = true;
                    uiReadLocks = 0;
                    // Read locks held by callers are dropped first, because __WriteLock asserts
                    // that none are held. Their count is kept in uiReadLocks for after the update.
                    if (m_fShared)
                    {
                        if (m_fHPLocking)
                        {
                            uiReadLocks = m_uiReadLocks;
                            while (m_uiReadLocks != 0)
                            {
                                fRelock = __ReadUnLock();
                                if (!fRelock)
                                {
                                    iErrPos = 2; break;
                                }
                            }
                        }
                        if (fRelock)
                        {
                            fRelock = __WriteLock();
                            if (!fRelock)
                            {
                                iErrPos = 2; break;
                            }
                        }
                    }

                    /* evaluate FOR expression */
                    if (m_fConditional)
                    {
                        fRelock = m_Area.EvalBlock(m_itmCobFor);
                        if (!fRelock)
                        {
                            iErrPos = 1; break;
                        }
                        // fCurNew tells whether the record belongs in the index. A FOR result that
                        // is not logical posts EG_DATATYPE and keeps the previous value, which is
                        // true on the first pass.
                        try
                        {
                            fCurNew = (Boolean)m_Area.m_valResult;
                        }
                        catch (Exception e)
                        {
                            ErrorInfo er;
                            er = m_Area.PostError(GenCodes.EG_DATATYPE, SubCodes.EDB_CONDITION, m_strFileName);
                            er.ArgTypeType = typeof(Boolean);
                            er.Args = new object[] { m_Area.m_valResult };
                            er.InnerExcept = e;
                        }
                    }

                    /* evaluate KEY expression */
                    fRelock = m_Area.EvalBlock(m_itmCobExpr);
                    if (!fRelock)
                    {
                        iErrPos = 1; break;
                    }

                    fRelock = __ValToStr(m_Area.m_valResult, m_uiKeySize, m_uiKeyDec, m_abNewKey, m_fAnsi);
                    if (!fRelock)
                    {
                        iErrPos = 1; break;
                    }

                    // For an edited record fRelock now means "key changed". __GoRecord puts the
                    // stack on the old entry by seeking m_abKnownKey and walking forward to
                    // lRecord.
                    if (!fNew)
                    {
                        fRelock = !(TCMP(m_abNewKey, m_abKnownKey, m_uiKeySize) == 0);
                        if (fRelock)
                            m_uiTop = 0;
                        /* find record key position */
                        ulRelOnRecord = __GoRecord(m_abKnownKey, m_uiKeySize, lRecord);

                        /*
                        * delete old key when there is no condition or expression changed
                        * and record was in index
                        */
                        if ((m_uiTop != 0 && !m_fConditional) || ulRelOnRecord != 0)
                        {
                            if (fRelock || !fCurNew)
                                __DeleteKey();
                        }
                        else if (!m_fUnique && !m_fConditional && !m_fPartial)
                        {
                            ErrorInfo er = m_Area.PostError(GenCodes.EG_DATATYPE, SubCodes.ERDD_WRITE_APPEND, m_strFileName);
                            er.FileName = m_strFileName;
                            er.CanDefault = true;
                            er.Tries = 1;
                            if (fCurNew)
                                fNew = true;
                        }
                    }
                    /* add new key */
                    if (fNew || fRelock)
                    {
                        if (fCurNew)
                        {
                            /* fill new node struct */
                            m_nodeMid.KeyBytes = m_abNewKey;
                            m_nodeMid.PageNo = 0;
                            m_nodeMid.Recno = lRecord;
                            /* find position for new key */
                            m_uiTop = 0;
                            if (m_fUnique)
                            {
                                if (__Locate(m_nodeMid.KeyBytes, m_uiKeySize, NtxSearchMode.Left, m_lRoot) == 0)
                                {
                                    __AddKey();
                                }
                                else
                                    m_uiTop = 0;
                            }
                            else
                            {
                                __Locate(m_nodeMid.KeyBytes, m_uiKeySize, NtxSearchMode.Right, m_lRoot);
                                __AddKey();
                            }
                            // Insertion leaves the path pointing at an inner page, so the path is
                            // discarded and the next move searches again.
                            m_uiTop = 0;
                            m_fHot = true;
                        }
                    }
                    // The new key becomes the known key even when it was not added, so the next
                    // edit compares against it.
                    System.Array.Copy(m_abNewKey, m_abKnownKey, m_uiKeySize + 1);
                    m_lKnownRec = lRecord;

                    iErrPos = 0;
                    break;
                }
                while (false);
                // Success and expression failures both publish the changes. Cached pages are
                // written, the version is bumped so other processes reload, the header is written
                // and the write lock released. __ReadLock is then tried until one call succeeds,
                // at most uiReadLocks times.
                if (iErrPos <= 1)
                {
                    /* make 'flock' after index update */
                    if (m_fShared)
                    {
                        m_PageList.Flush(true);
                        m_uiVersion++;
                        __PutHeader();
                        m_fHot = false;
                        m_FileStream.Flush();
                        __WriteUnLock();
                        if (m_fHPLocking)
                        {
                            for (; uiReadLocks != 0; --uiReadLocks)
                            {
                                if (__ReadLock())
                                    break;
                            }
                        }
                    }
                    return true;
                }
                else if (iErrPos == 2)
                {
                    m_Area.PostError(GenCodes.EG_DATATYPE, SubCodes.ERDD_WRITE_APPEND);
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Captures the current key of lRecno into m_abKnownKey before an edit. It is skipped
            /// when that record's key is already known, except in shared mode, where another
            /// process may have changed the record. A conversion failure raises ERDD_INVALIDKEY.
            /// </summary>
            public bool __KeySave(uint lRecno)
            {
                bool f = true;
                int iLen = 0;

                /* save key */
                if (lRecno != m_lKnownRec || m_fShared)
                {
                    m_lKnownRec = 0;
                    f = m_Area.EvalBlock(m_itmCobExpr); /* NOTE: eval always */
                    if (f)
                        f = __ValToStr(m_Area.m_valResult, m_uiKeySize, m_uiKeyDec, m_abKnownKey, m_fAnsi, ref iLen);
                    if (f)
                        m_lKnownRec = lRecno;
                }
                if (!f)
                    m_Area.__IError(GenCodes.EG_DATATYPE, SubCodes.ERDD_INVALIDKEY, m_strFileName);
                return f;
            }

            /// <summary>
            /// Empties the index for a rebuild. The file is cut back to the header, the free chain
            /// and known key are cleared, and a fresh page cache is created. The caller then writes
            /// a new root through __CreateEmpty or __ICreate.
            /// </summary>
            public bool Truncate()
            {
                /* to make empty index the one have to place
                * file-pointer to first position and truncate file
                * when the file has not empty key page already
                */
                m_lRoot = NTXHEADER_SIZE;
                m_lNextPage = 0;
                m_fHot = true;
                ClearStack();
                m_lKnownRec = 0;
                // A new page list also drops every page cached from the old content.
                m_PageList = new NtxPageList(this);
                m_FileStream.SetLength(NTXHEADER_SIZE);
                m_lFileSize = NTXHEADER_SIZE;
                Flush();
                return true;
            }

            public void SetOffLine()
            {
                ClearStack();
            }
            #endregion
            #region Internals
            /// <summary>
            /// Reloads the header fields that change with writes. Returns true when the version
            /// differs from the one last seen, meaning cached pages may be stale; a failed read
            /// also returns true.
            /// </summary>
            private bool __GetHeader()
            {
                bool fRelock = true;
                bool f;
                f = m_Hdr.Read(m_FileStream);
                if (f)
                {
                    fRelock = (m_uiVersion != m_Hdr.Version);
                    m_uiVersion = m_Hdr.Version;
                    m_lRoot = m_Hdr.Root;
                    m_lNextPage = m_Hdr.NextPage;
                }
                return fRelock;
            }

            /// <summary>
            /// Checks that a header read from disk describes pages that fit in 1024 bytes. E.g. key
            /// 10, entry 18 and max 50 need 52 * 2 bytes for the count and refs plus 51 * 18 for
            /// the entries, 1022 in all, which passes.
            /// </summary>
            private bool __HeaderInRange()
            {
                int keySize = m_Hdr.KeySize;
                int entrySize = m_Hdr.EntrySize;
                int maxEntry = m_Hdr.MaxEntry;
                if (keySize == 0 || keySize > MAX_KEY_LEN)
                    return false;
                if (entrySize < keySize + 8)
                    return false;
                if (maxEntry == 0 || m_Hdr.HalfPage > maxEntry)
                    return false;
                return (maxEntry + 2) * sizeof(ushort) + (maxEntry + 1) * entrySize <= NTXHEADER_SIZE;
            }

            /// <summary>
            /// Rebuilds the Sign flags from the current state and writes version, root and
            /// free-page head back to offset 0.
            /// </summary>
            private bool __PutHeader()
            {
                byte bSigns = NTX_ID;
                if (m_fConditional || m_fDescending)
                    bSigns |= COND_INDEX;
                if (m_fPartial)
                    bSigns |= PARTIAL_INDEX;
                if (m_fHPLocking)
                    bSigns |= HP_LOCKING;
                if (m_lockInfo.lLockOffset == -1)
                    bSigns |= NEW_LOCK_OFFSET;

                m_Hdr.Sign = bSigns;
                m_Hdr.Version = m_uiVersion;
                m_Hdr.Root = (uint)m_lRoot;
                m_Hdr.NextPage = (uint)m_lNextPage;
                return m_Hdr.Write(m_FileStream);
            }
            internal uint Recno
            {
                get
                {
                    return m_Area.m_lRecno;
                }
            }

            /// <summary>
            /// Records the key at the current stack position as the known key, so later comparisons
            /// and __GoSelf can find it again.
            /// </summary>
            private void __SaveRecordState(NtxNode lpNode)
            {
                m_lKnownRec = lpNode.Recno;
                System.Array.Copy(lpNode.KeyBytes, m_abKnownKey, m_uiKeySize);
            }

            /// <summary>
            /// Builds a new index file from the table. Unless the build is scoped, all open orders
            /// are closed first. The key is evaluated at record 1 for type and size, and page
            /// geometry is derived from the size. The file is created, reopened exclusively and
            /// given its header. Keys are filled by __ICreate (plain orders) or __UCreate (unique,
            /// conditional, descending or scoped).
            /// </summary>
            public bool Create(DBORDERCREATEINFO lpdbcreatx)
            {
                DBORDERCONDINFO lpdbOrdCondInfo = m_Area.m_lpdbOrdCondInfo;

                bool f, fUserKey;
                int lPage;

                ErrorInfo er;
                // A bag name is required; the error is only prepared, not raised, before returning
                // false.
                if (string.IsNullOrEmpty(lpdbcreatx.abBagName))
                {
                    er = m_Area.__GenError(GenCodes.EG_ARG, SubCodes.EDB_CREATEINDEX, null);
                    er.Severity = ES_ERROR;
                    er.CanDefault = true;
                    er.Arg = null;
                    er.ArgType = ADT_STRING;
                    return false;
                }
                /* delete existing tags */
                f = m_Area.GoCold();
                DBORDERINFO dboi = new DBORDERINFO();
                if (!lpdbOrdCondInfo.fScoped)
                {
                    dboi.fAllTags = true;
                    m_Area.OrderListDelete(dboi);
                }

                /* Create file */
                m_FileStream = null;

                // fUserKey records that a FOR codeblock was supplied. The order becomes
                // conditional only when the condition info is active and has a FOR string.
                if (lpdbOrdCondInfo.itmCobFor != null)
                {
                    fUserKey = true;
                    m_itmCobFor = lpdbOrdCondInfo.itmCobFor;
                }
                else
                    fUserKey = false;

                /* Compile and save KEY expression */
                String expr = lpdbcreatx.abExpr;
                if (lpdbcreatx.itmCobExpr != null)
                {
                    m_itmCobExpr = lpdbcreatx.itmCobExpr;
                }
                else
                {
                    f = m_Area.Compile(expr);
                    if (f)
                    {
                        m_itmCobExpr = (ICodeblock)m_Area.m_valResult;
                    }
                }
                m_Area.GoToId(1);
                f = m_Area.EvalBlock(m_itmCobExpr);
                m_uiKeyType = GetTypeCode(m_Area.m_valResult);
                m_strKeyExpr = lpdbcreatx.abExpr;
                if (lpdbOrdCondInfo != null)
                {
                    m_strForExpr = lpdbOrdCondInfo.abFor;
                }
                else
                {
                    m_strForExpr = string.Empty;
                }

                m_strOrderName = (string)lpdbcreatx.itmOrder;
                if (string.IsNullOrEmpty(m_strOrderName))
                {
                    m_strOrderName = System.IO.Path.GetFileNameWithoutExtension(lpdbcreatx.abBagName);
                }

                /* Check for simply copy index and size of keys. */
                m_iSingleField = -1;
                for (int i = 0; i < m_Area.m_fields.Length; i++)
                {
                    if (String.Compare(lpdbcreatx.abExpr, m_Area.m_fields[i].fieldName, true) == 0)
                    {
                        m_iSingleField = i;
                        m_uiKeySize = (int)m_Area.m_fields[i].fieldLength;
                        m_uiKeyDec = (int)m_Area.m_fields[i].fieldDecimals;
                        break;
                    }
                }
                if (m_iSingleField == -1)
                {
                    m_uiKeyDec = 0;
                    m_uiKeySize = 0;
                    f = __DetermineSize(m_Area.m_valResult);
                }

                if (!f || m_uiKeySize == 0)
                {
                    Close();
                    m_Area.PostError(GenCodes.EG_DATAWIDTH, SubCodes.ERDD_INVALIDKEY, lpdbcreatx.abBagName);
                    return false;
                }
                /* Calculate node size. */
                m_uiEntrySize = m_uiKeySize + 8;

                /* Calculate number of item in page. */
                lPage = 1020 / (m_uiKeySize + 10);

                m_uiHalfPage = (lPage - 1) / 2;
                m_uiMaxEntry = m_uiHalfPage * 2;
                // The root starts at the first page after the header. __CreateEmpty later sets it
                // to the file end, which is also 1024 for a new file.
                m_lRoot = NTXHEADER_SIZE;
                m_lFileSize = 0;
                m_lNextPage = 0;
                m_uiVersion = 1;
                m_fShared = false;
                m_fHot = true;
                m_uiTop = 0;
                m_fUnique = lpdbcreatx.fUnique;
                m_fAnsi = m_Area.m_fAnsi;

                m_fConditional = false;	/* if for-expr empty */
                m_fDescending = false;
                m_uiWriteLocks = 0;

                // A scoped (partial) build does not hold every record, so __KeyUpdate and __GoSelf
                // do not report a missing entry in it.
                m_fPartial = lpdbOrdCondInfo.fScoped;
                m_fHPLocking = false;

                if (lpdbOrdCondInfo.fActive)
                {
                    m_fDescending = lpdbOrdCondInfo.fDescending;
                    if (fUserKey && !string.IsNullOrEmpty(lpdbOrdCondInfo.abFor))
                        m_fConditional = true;
                }


                /* creating a file just to open and lock it in standard way */

                m_strFileName = lpdbcreatx.abBagName;
                if (System.IO.Path.GetDirectoryName(m_strFileName).Length == 0)
                    m_strFileName = System.IO.Path.GetDirectoryName(m_Area.m_fileName) + System.IO.Path.DirectorySeparatorChar + m_strFileName;

                if (System.IO.Path.GetExtension(m_strFileName) == string.Empty)
                {
                    m_strFileName = System.IO.Path.ChangeExtension(m_strFileName, ".NTX");
                }
                try
                {
                    m_FileStream = new FileStream(m_strFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, System.IO.FileOptions.RandomAccess);
                    m_FileStream.Close();
                    m_FileStream = null;
                }
                catch
                {
                    Close();
                    m_Area.PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_ORDER, lpdbcreatx.abBagName);
                    return false;
                }
                /* open and lock the file */
                bool mode;
                mode = m_Area.m_fShared;
                bool roMode = m_Area.m_fReadOnly;
                m_Area.m_fShared = false;
                m_Area.m_fReadOnly = false;

                m_FileStream = m_Area._OpenFile(ref m_strFileName);

                m_Area.m_fShared = mode;
                m_Area.m_fReadOnly = roMode;
                if (m_FileStream == null)
                {
                    Close();
                    m_Area.PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_ORDER, lpdbcreatx.abBagName);
                    return false;
                }

                // initialize page list
                m_PageList = new NtxPageList(this);
                // initialize index header
                m_Hdr.Sign = NTX_ID;
                m_Hdr.Version = m_uiVersion;
                m_Hdr.Root = (uint)m_lRoot;
                m_Hdr.NextPage = (uint)m_lNextPage;
                m_Hdr.EntrySize = (ushort)m_uiEntrySize;
                m_Hdr.KeySize = (ushort)m_uiKeySize;
                m_Hdr.KeyDec = (ushort)m_uiKeyDec;
                m_Hdr.MaxEntry = (ushort)m_uiMaxEntry;
                m_Hdr.HalfPage = (ushort)m_uiHalfPage;
                m_Hdr.Unique = m_fUnique;
                m_Hdr.Descend = m_fDescending;
                m_Hdr.KeyExpr = m_strKeyExpr;
                m_Hdr.ForExpr = m_strForExpr;
                m_Hdr.OrdName = m_strOrderName;
                m_nodeMid = new NtxNode(m_uiKeySize, m_Area);
                m_lpNode = new NtxNode(m_uiKeySize, m_Area);
                // Sign bits follow the rules of __PutHeader, plus COND_INDEX for scoped builds.
                // RT_NewIndexLock and RT_HPLocking choose the lock scheme written to the file.
                if (m_fConditional || m_fDescending || lpdbOrdCondInfo.fScoped)
                    m_Hdr.Sign |= COND_INDEX;
                if (m_fPartial)
                    m_Hdr.Sign |= PARTIAL_INDEX;

                m_lockInfo.hfTag = m_FileStream;
                m_lockInfo.uiRetries = RT_LockRetries;
                m_lockInfo.liTag = 1;
                m_lockInfo.lLockOffset = NETBASE;
                if (RT_NewIndexLock)
                {
                    m_Hdr.Sign |= NEW_LOCK_OFFSET;
                    m_lockInfo.lLockOffset = -1;
                }
                if (RT_HPLocking)
                {
                    m_fHPLocking = true;
                    m_Hdr.Sign |= HP_LOCKING;
                }


                f = m_Hdr.Write(m_FileStream);
                if (!f)
                {
                    Close();
                    m_Area.PostError(GenCodes.EG_CREATE, SubCodes.ERDD_WRITE, lpdbcreatx.abBagName);
                    return false;
                }

                // The header takes up the first page, so the file size now points past it.
                m_lFileSize += NTXHEADER_SIZE;

                if (m_fUnique || m_fConditional || m_fDescending || lpdbOrdCondInfo.fScoped)
                    f = __UCreate(lpdbOrdCondInfo);
                else
                    f = __ICreate();
                if (!f)
                {
                    Flush();
                    Close();
                    return f;
                }

                f = Flush();

                return f;
            }

            /// <summary>
            /// Key width for expressions that are not a single field: string length, 8 for dates, 1
            /// for logicals. Numbers are measured by evaluating STR(key): decimals are the digits
            /// after the first ',' or '.', e.g. '   12.50' gives width 8 with 2 decimals. Other
            /// types give size 0 and false.
            /// </summary>
            private bool __DetermineSize(object lpval)
            {
                Type type = lpval.GetType();
                TypeCode eType;
                switch (type.ToString())
                {
                    case "Sytarix.__VODate":
                        eType = TypeCode.DateTime;
                        break;
                    case "Sytarix.__VOFloat":
                        eType = TypeCode.Double;
                        break;
                    default:
                        eType = Type.GetTypeCode(type);
                        break;
                }
                switch (eType)
                {
                    case TypeCode.String:
                        m_uiKeySize = ((string)lpval).Length;
                        break;
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                    case TypeCode.Single:
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        // A failed compile or evaluation returns false. A thrown exception is
                        // swallowed and leaves m_uiKeySize at 0, which Create then rejects.
                        try
                        {
                            string expr = "STR(" + m_strKeyExpr + ")";
                            if (!m_Area.Compile(expr))
                                return false;
                            ICodeblock codeblock = (ICodeblock)m_Area.m_valResult;
                            if (!m_Area.EvalBlock(codeblock))
                                return false;
                            expr = (string)m_Area.m_valResult;
                            m_uiKeySize = expr.Length;
                            char[] ach = new char[] { ',', '.' };
                            int i = expr.IndexOfAny(ach);
                            if (i < 0)
                                m_uiKeyDec = 0;
                            else
                                m_uiKeyDec = m_uiKeySize - i - 1;
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case TypeCode.DateTime:
                        m_uiKeySize = 8;
                        break;
                    case TypeCode.Boolean:
                        m_uiKeySize = 1;
                        break;
                    default:
                        m_uiKeySize = 0;
                        return false;
                }
                return true;
            }

            /// <summary>
            /// Overload for callers that do not need the converted length.
            /// </summary>
            private bool __ValToStr(object lpval, int uiLen, int uiDec, Byte[] abKey, bool fAnsi)
            {
                int uiRealLen = 0;
                return __ValToStr(lpval, uiLen, uiDec, abKey, fAnsi, ref uiRealLen);
            }

            /// <summary>
            /// Turns a key value into index bytes in abKey and returns the character count in
            /// uiRealLen. Numbers become fixed-point with '.', right-aligned to uiLen and passed
            /// through __DigiTran; dates become yyyyMMdd, logicals 'T' or 'F', strings are copied
            /// as they are. A number wider than uiLen fills the key with '*' and returns false, as
            /// do unsupported types.
            /// </summary>
            private bool __ValToStr(object lpval, int uiLen, int uiDec, Byte[] abKey, bool fAnsi, ref int uiRealLen)
            {
                int l;
                string cVal = null;
                bool f = false;
                TypeCode eType;
                // Runtime floats use their own decimal count rather than uiDec, e.g. 3.5 with 2
                // decimals becomes '3.50', padded on the left to the key width.
                if (lpval is IFloat)
                {
                    IFloat flt = (IFloat)lpval;
                    lpval = flt.Value;
                    m_numberFormatInfo.NumberDecimalDigits = flt.Decimals;
                    eType = TypeCode.Double;
                    cVal = ((double)flt.Value).ToString("F", m_numberFormatInfo);
                    if (cVal.Length > uiLen)
                    {
                        StringBuilder sb = new StringBuilder();
                        cVal = sb.Insert(0, "*", uiLen).ToString();
                        m_Area.Unicode2Ansi(cVal, abKey, 0, uiLen);
                        uiRealLen = cVal.Length;
                        return false;
                    }
                    if (cVal.Length < uiLen)
                    {
                        cVal = cVal.PadLeft(uiLen, ' ');
                        f = true;
                    }
                }
                else if (lpval is IDate)
                {
                    IDate oDate = (IDate)lpval;
                    DateTime oRealDate = oDate.Value;
                    cVal = oRealDate.ToString("yyyyMMdd");
                    eType = TypeCode.String;
                }
                else
                {
                    eType = Type.GetTypeCode(lpval.GetType());
                }
                if (cVal == null)
                {
                    switch (eType)
                    {
                        case TypeCode.String:
                            cVal = (string)lpval;
                            break;
                        case TypeCode.Int16:
                        case TypeCode.Int32:
                        case TypeCode.Int64:
                        case TypeCode.Single:
                        case TypeCode.Double:
                        case TypeCode.Decimal:
                            m_numberFormatInfo.NumberDecimalDigits = uiDec;
                            switch (eType)
                            {
                                // Int32 and Double are formatted directly; Int16, Int64, Single
                                // and Decimal go through Convert.ToDecimal. E.g. 42 with width 6
                                // and 2 decimals gives '42.00', padded to ' 42.00'.
                                case TypeCode.Int32:
                                    int o = (int)lpval;
                                    cVal = o.ToString("F", m_numberFormatInfo);
                                    break;
                                case TypeCode.Double:
                                    double d = (double)lpval;
                                    cVal = d.ToString("F", m_numberFormatInfo);
                                    break;
                                default:
                                    cVal = Convert.ToDecimal(lpval).ToString("F", m_numberFormatInfo);
                                    break;
                            }
                            l = cVal.Length;
                            if (l > uiLen)
                            {
                                StringBuilder sb = new StringBuilder();
                                cVal = sb.Insert(0, "*", uiLen).ToString();
                                m_Area.Unicode2Ansi(cVal, abKey, 0, uiLen);
                                uiRealLen = cVal.Length;
                                return false;
                            }
                            cVal = cVal.PadLeft(uiLen, ' ');
                            f = true;
                            break;
                        case TypeCode.DateTime:
                            cVal = ((DateTime)lpval).ToString("yyyyMMdd");
                            break;
                        case TypeCode.Boolean:
                            cVal = (bool)lpval ? "T" : "F";
                            break;
                        default:
                            return false;
                    }
                }
                // Bytes are produced by the area's Unicode2Ansi. Only padded numeric keys get the
                // digit transform.
                m_Area.Unicode2Ansi(cVal, abKey, 0, cVal.Length);
                if (f)
                    __DigiTran(abKey, m_uiKeySize, m_uiKeyDec);
                uiRealLen = cVal.Length;
                return true;
            }


            /// <summary>
            /// Bulk build for plain orders. Every record's key is collected in an RddSort and
            /// sorted. The sorted keys are streamed through SortWriter into level pages built
            /// bottom-up, so no page ever splits. Level pages get numbers as they fill. Partly
            /// filled levels are written at the end, and the file size is read again.
            /// </summary>
            public bool __ICreate()
            {
                DBSORTINFO pDbsi;
                int lKeyCount;
                int uiStructSize = 0;
                int iFldPos = 0;
                RddSort pSort;
                byte[] lpbBuff;
                bool f;
                int iStep = 0;
                bool fCond;
                int iLen = 0;
                lKeyCount = (int)m_Area.m_lRecCount;
                // An empty table gets one empty root page.
                if (lKeyCount == 0)
                    return __CreateEmpty();

                pDbsi = new DBSORTINFO(0, 1);	/* only one item */
                fCond = (m_Area.m_lpdbOrdCondInfo.itmCobEval != null);

                iStep = 1;
                m_uiLevelCount = 1;

                uiStructSize = 0;
                // Keys that are a single Character, Numeric or Date field are copied straight from
                // the record buffer at the field's offset. Numeric field bytes still go through
                // __DigiTran, so they sort like evaluated keys.
                if (m_iSingleField != -1)
                    uiStructSize = (int)m_Area.m_fields[m_iSingleField].fieldType;
                switch (uiStructSize)
                {
                    case (int)DBFFIELD.FieldType.Character:
                    case (int)DBFFIELD.FieldType.Numeric:
                    case (int)DBFFIELD.FieldType.Date:
                        iFldPos = (int)m_Area.m_fieldOffsets[m_iSingleField];
                        break;
                    default:
                        uiStructSize = 0;
                        break;
                }

                pSort = new RddSort(
                    pDbsi,	/* DBSORT info structure pointer */
                    (uint)lKeyCount	/* Total number of items in buffer */
                    );

                pDbsi.lpdbsItem[0].iLen = m_uiKeySize;
                // Non-string keys are compared byte by byte (SF_STRNUM), since __DigiTran and
                // yyyyMMdd already give bytes in value order; string keys use the runtime
                // collation.
                if (m_uiKeyType == TypeCode.String)
                    pDbsi.lpdbsItem[0].iFlags = 0;
                else
                    pDbsi.lpdbsItem[0].iFlags = DBF.SF_STRNUM;
                pDbsi.lpdbsItem[0].iOffSet = 0;

                m_Area.GoTo(1);

                lpbBuff = new byte[m_uiKeySize];


                do
                {
                    f = m_Area.EvalBlock(m_itmCobExpr);
                    if (!f) break;

                    if (uiStructSize != 0)
                    {
                        Array.Copy(m_Area.m_lpbBuffer, iFldPos, lpbBuff, 0, m_uiKeySize);
                        if (uiStructSize == (int)DBFFIELD.FieldType.Numeric)
                            __DigiTran(lpbBuff, m_uiKeySize, m_uiKeyDec);
                        f = true;

                    }
                    else
                    {
                        f = __ValToStr(m_Area.m_valResult, m_uiKeySize, m_uiKeyDec, lpbBuff, m_fAnsi, ref iLen);
                    }

                    if (!f) break;

                    NTXSortRecord rec = new NTXSortRecord(lpbBuff, m_Area.m_lRecno);
                    pSort.Add(rec);

                    // The EVAL codeblock of the condition info runs every lStep records, e.g. with
                    // lStep 100 after records 100, 200 and so on.
                    if (fCond)
                    {
                        if (iStep >= m_Area.m_lpdbOrdCondInfo.lStep)
                        {
                            f = m_Area.EvalBlock(m_Area.m_lpdbOrdCondInfo.itmCobEval);
                            iStep = 1;
                        }
                        else
                            ++iStep;
                    }

                    // The loop ends at the end of the table (m_fValid false) or on a failed
                    // evaluation or conversion.
                    f = m_Area.GoTo(m_Area.m_lRecno + 1);
                }
                while (f && (m_Area.m_fValid));

                if (f)
                {
                    NTXSortCompare pCmp = new NTXSortCompare(m_Area, pDbsi);
                    f = pSort.Sort(pCmp);
                }
                NtxNode TmpNode = new NtxNode(m_uiKeySize, m_Area);
                // Levels are planned for a branching factor of m_uiMaxEntry + 1 children per page.
                m_uiLevelCount = this.__InitLevels(m_uiMaxEntry + 1, lKeyCount);
                m_lOutPageNo = 1;

                if (f)
                    f = pSort.Write(this);

                pSort.Clear();
                pSort = null;

                /* add last key */
                m_lpNode.PageNo = 0;
                __PlaceItem(m_lpNode);

                m_lRoot = m_lpNode.PageNo;
                m_lNextPage = 0;

                // Levels still without a page number get the next page slots, and every level page
                // is then written at its number.
                foreach (NtxLevel Level in this.m_lpLevels)
                {
                    if (Level != null)
                    {
                        if (Level.PageNo == 0)
                        {
                            Level.PageNo = (m_lOutPageNo) * NTXHEADER_SIZE;
                            m_lOutPageNo++;
                        }
                        Level.Write(Level.PageNo);
                    }
                }

                m_lFileSize = (uint)(m_FileStream.Seek(0, System.IO.SeekOrigin.End));
                m_lpLevels = null;

                return f;
            }

            /// <summary>
            /// Same transform as the static DBFNTX.__DigiTran, with int lengths: makes numeric key
            /// bytes sort in numeric order, negatives included.
            /// </summary>
            private void __DigiTran(byte[] lpKey, int uiLen, int uiDec)
            {
                int i;
                for (i = 0; i < uiLen && lpKey[i] == ' '; ++i)
                    lpKey[i] = (byte)'0';
                if (i == uiLen)
                {
                    if (uiDec != 0)
                        lpKey[uiLen - uiDec - 1] = (byte)'.';
                    return;
                }
                if (lpKey[uiLen - 1] < (byte)'0' || lpKey[uiLen - 1] > (byte)'9'
                    || (uiDec != 0 && lpKey[uiLen - uiDec - 1] != '.'))
                {
                    for (i = 0; (i < uiLen) && (lpKey[i] == ' '); ++i)
                        lpKey[i] = (byte)'0';
                }
                if (lpKey[i] == (byte)'-')
                {
                    ++i;
                    for (int j = 0; j < i; ++j)
                        lpKey[j] = (byte)',';
                    for (; i < uiLen; ++i)
                        lpKey[i] = (byte)('\\' - lpKey[i]);
                }
            }

            /// <summary>
            /// Called by RddSort.Write for each record in sorted order. It copies key and record
            /// number into m_lpNode and places them in the level pages.
            /// </summary>
            public bool SortWriter(DBSORTINFO si, object o)
            {
                NTXSortRecord oRecord = (NTXSortRecord)o;
                m_lpNode.PageNo = 0;
                m_lpNode.Recno = oRecord.Recno;
                m_lpNode.KeyBytes = oRecord.Data;
                return __PlaceItem(m_lpNode);
            }

            /// <summary>
            /// Builds an index key by key through __KeyUpdate with fNew true, so uniqueness, FOR
            /// conditions and descending order apply as they do on an append. With an active
            /// condition info, the range and WHILE/EVAL handling of __CondCreate is used instead.
            /// </summary>
            public bool __UCreate(DBORDERCONDINFO lpdbOrdCondInfo)
            {
                bool f;
                f = __CreateEmpty();
                if (f)
                {
                    if (lpdbOrdCondInfo.fActive)
                        return __CondCreate(lpdbOrdCondInfo);
                    m_Area.GoTo(1);
                    if (m_Area.m_fValid)
                    {
                        do
                        {
                            __KeyUpdate(m_Area.m_lRecno, true);
                            m_Area.GoTo(m_Area.m_lRecno + 1);
                        } while (m_Area.m_fValid);
                    }
                    m_uiTop = 0;
                }
                Flush();
                return f;
            }

            /// <summary>
            /// Creates one level for each power of the branching factor that does not exceed the
            /// key count, then plans the keys per level. E.g. 3000 keys with branching 51: powers
            /// 1, 51 and 2601 give 3 levels. __RecalcLevel gives the top level 3000 keys and 1
            /// parent, level 1 1500 keys and 29 parents, and level 0 50 keys and 50 parents.
            /// </summary>
            private ushort __InitLevels(int uiBOrder, int lKeyCount)
            {
                NtxLevel lpLevel;
                int uiLevelCount = 0;
                int lExp;
                lExp = 1;
                // Room for 16 levels.
                m_lpLevels = new NtxLevel[16];
                for (; lExp <= lKeyCount; lExp *= uiBOrder)
                {
                    lpLevel = new NtxLevel(this);
                    lpLevel.Exp = lExp;
                    lpLevel.InitRefs(m_uiMaxEntry, m_uiEntrySize);
                    this.m_lpLevels[uiLevelCount] = lpLevel;
                    ++uiLevelCount;
                }
                __RecalcLevel(uiLevelCount - 1, lKeyCount, 1);
                return (ushort)uiLevelCount;
            }

            /// <summary>
            /// Builds a conditional or scoped index over a record range. It starts at the given
            /// start record, a record number, or with ALL the focused order's first key. Records
            /// are taken in that order's sequence or physically. The build stops when WHILE turns
            /// false, EVAL returns false (checked every lStep records), NEXT/RECORD counts are
            /// reached or the table ends. It then returns to the start record.
            /// </summary>
            private bool __CondCreate(DBORDERCONDINFO lpdbOrdCondInfo)
            {
                bool fNext = true;
                uint lRecno, lStartRec, lLastRec, lRecsProc, lRem, lProcessed;
                NtxOrder lpNtxTag = null;
                bool f;
                bool fWhile = false;
                bool fScope = false;
                lRem = lRecno = 1;
                uint u = 0;
                lProcessed = u;
                lRecsProc = u;
                lLastRec = u;
                lStartRec = (uint)lpdbOrdCondInfo.lStartRecno;
                if (lpdbOrdCondInfo.fScoped)
                {
                    if (lpdbOrdCondInfo.lStartRecno > 0)
                        lRecno = (uint)lpdbOrdCondInfo.lStartRecno;
                    if (m_Area.m_ntxList.Focus != 0)
                        lpNtxTag = m_Area.m_ntxList.CurrentOrder;
                    if (lpdbOrdCondInfo.fAll)
                    {
                        lRecno = 1;
                        if (lpNtxTag != null)
                            lRecno = lpNtxTag.__LocateKey(null, 0, NtxSearchMode.Top);
                    }
                }

                // A single-record request processes just that record; a NEXT count then overrides
                // the limit.
                if (lpdbOrdCondInfo.lRecno > 0)
                {
                    lRecno = (uint)lpdbOrdCondInfo.lRecno;
                    lRecsProc = 1;
                }

                if (lpdbOrdCondInfo.lNextCount > 0)
                    lRecsProc = (uint)lpdbOrdCondInfo.lNextCount;

                // A starting position that is neither a valid record nor EOF ends the build with
                // false, after going back to the start record.
                m_Area.GoTo(lRecno);
                if (!m_Area.m_fValid && !m_Area.m_fEof)
                {
                    m_Area.GoTo(lStartRec);
                    this.m_uiTop = 0;
                    return false;
                }

                if (lpdbOrdCondInfo.itmCobWhile != null)
                    fWhile = true;

                if (lpdbOrdCondInfo.itmCobEval != null)
                    fScope = true;

                /* If we have an open tag consider position in that tag */
                if (lpNtxTag != null && lpNtxTag.m_uiTop != 0)
                {
                    f = lpNtxTag.__GoSelf(m_Area.m_lRecno);
                    if (!f)
                        return f;
                }
                do
                {
                    if (fWhile)
                    {
                        f = m_Area.EvalBlock(lpdbOrdCondInfo.itmCobWhile);
                        if (!f)
                            break;
                        try
                        {
                            fNext = (bool)m_Area.m_valResult;
                        }
                        catch (Exception)
                        {
                            m_Area.PostError(GenCodes.EG_DATATYPE, SubCodes.ERDD_CREATE_ORDER, m_strFileName);
                            fNext = false;
                        }
                        if (!fNext)
                            break;
                    }

                    f = __KeyUpdate(m_Area.m_lRecno, true);
                    if (!f)
                        break;
                    if (fScope)
                    {
                        if (lRem >= lpdbOrdCondInfo.lStep)
                        {
                            f = m_Area.EvalBlock(lpdbOrdCondInfo.itmCobEval);
                            if (!f)
                                break;
                            try
                            {
                                fNext = (bool)m_Area.m_valResult;
                            }
                            catch (Exception)
                            {
                                m_Area.PostError(GenCodes.EG_DATATYPE, SubCodes.ERDD_CREATE_ORDER, m_strFileName);
                                fNext = false;
                            }
                            if (!fNext)
                                break;
                            lRem = 1;
                        }
                        else
                            lRem++;
                    }
                    lProcessed++;
                    if (lpNtxTag != null)
                        lLastRec = lpNtxTag.__XNextKey(false, NtxSkipDirection.Forward);
                    else
                        lLastRec = m_Area.m_lRecno + 1;

                    m_Area.GoToId(lLastRec);

                    if (lRecsProc != 0)
                    {
                        if (lProcessed >= lRecsProc)
                            break;
                    }
                } while (!m_Area.m_fEof && m_Area.m_fValid);

                // The build always returns to the record where it started and reports true;
                // failures inside only stop the loop.
                this.m_Area.GoToId(lStartRec);
                this.m_uiTop = 0;

                Flush();

                return true;
            }
            /// <summary>
            /// Adds one sorted key to the bulk build. Starting at the leaf level, it climbs while a
            /// level already holds its planned share (NodeCount &gt;= Parents). The key goes into
            /// the first level with room, and every level below it then starts a new page.
            /// </summary>
            private Boolean __PlaceItem(NtxNode lpNode)
            {
                NtxLevel lpCurLevel;
                int uiLevel = 0;
                lpCurLevel = m_lpLevels[uiLevel];
                while (uiLevel < this.m_uiLevelCount
                    && lpCurLevel.NodeCount >= lpCurLevel.Parents)
                {
                    NtxNode lpParent;
                    // The slot after the level's last key gets the child page just finished below,
                    // and this level is given the next page number.
                    lpParent = lpCurLevel.GetNode(lpCurLevel.NodeCount);
                    lpParent.PageNo = m_lpNode.PageNo;
                    int lPageNo = m_lOutPageNo * NTXHEADER_SIZE;
                    m_lpNode.PageNo = lPageNo;
                    lpCurLevel.PageNo = lPageNo;
                    m_lOutPageNo++;
                    uiLevel++;
                    lpCurLevel = m_lpLevels[uiLevel];
                }
                // Every level full means the plan was exceeded; the key is not placed.
                if (uiLevel >= m_uiLevelCount)
                    return false;
                NtxNode lpNodes;
                lpNodes = lpCurLevel.GetNode(lpCurLevel.NodeCount);
                lpNodes.KeyBytes = lpNode.KeyBytes;
                lpNodes.Recno = lpNode.Recno;
                lpNodes.PageNo = lpNode.PageNo;
                ++lpCurLevel.NodeCount;
                m_lpNode.Clear();
                // Levels below start new pages, since the key just placed separates them from the
                // keys that follow.
                if (uiLevel > 0)
                    __ResetLevel(uiLevel - 1);
                return true;
            }

            /// <summary>
            /// Inserts m_nodeMid (key, record, right child) at the position on top of the stack. An
            /// empty stack grows the tree: a new root holds the key with the old root on its left.
            /// A full page is split: __InsertKey leaves the median in m_nodeMid, and recursion
            /// inserts it one level up. Returns true only when the key fit without a split.
            /// </summary>
            private Boolean __AddKey()
            {
                m_fHot = true;
                int uiHalfPos = this.m_uiHalfPage;
                short uiRef;
                short uiRecSize = (short)this.m_uiEntrySize;
                int i;
                if (m_uiTop == 0)
                {
                    NtxPage lpPage;
                    NtxNode lpTmp;
                    long lNewRoot;
                    lpPage = this.AllocPage();
                    lNewRoot = lpPage.PageNo;
                    // Fresh page refs: slot i starts at (maxEntry + 2) * 2 + i * entry size, e.g.
                    // 104, 122, 140 for maxEntry 50 and entry size 18.
                    uiRef = (short)((m_uiMaxEntry + 2) * sizeof(ushort));
                    for (i = 0; i <= m_uiMaxEntry; i++)
                    {
                        lpPage.SetRef(i, uiRef);
                        uiRef += uiRecSize;
                    }
                    lpTmp = lpPage.GetNode(0);
                    lpTmp.PageNo = m_lRoot;
                    lpTmp.Recno = m_nodeMid.Recno;
                    lpTmp.KeyBytes = m_nodeMid.KeyBytes;
                    lpTmp = lpPage.GetNode(1);
                    lpTmp.PageNo= m_nodeMid.PageNo;
                    lpPage.NodeCount = 1;
                   m_lRoot = lNewRoot;
                    return false;
                }
                NtxPage pPage;
                pPage = m_PageList.Update(this.m_ntxStack[this.m_uiTop].lPage);
                if (__InsertKey(pPage))
                {
                    NtxPage aPage;
                    // Split: the old page keeps the first half. The copy swaps its ref halves, so
                    // its first refs point at the upper-half entries and it becomes the right page
                    // without moving any key bytes.
                    pPage.NodeCount = uiHalfPos;
                    aPage = this.AllocPage();
                    System.Array.Copy(pPage.Bytes, aPage.Bytes, NTXHEADER_SIZE);
                    for (i = 0; i <= uiHalfPos; i++)
                    {
                        uiRef = aPage.GetRef(i);
                        aPage.SetRef(i, aPage.GetRef(i + uiHalfPos));
                        aPage.SetRef(i + uiHalfPos, uiRef);
                    }
                    // The right page's first entry takes the child that sat right of the median.
                    // The median then points at the new right page and is added to the parent.
                    NtxNode oNewRec = aPage.GetNode(0);
                        oNewRec.PageNo = m_nodeMid.PageNo;
                    m_nodeMid.PageNo = aPage.PageNo;
                    --m_uiTop;
                    this.__AddKey();
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Places m_nodeMid at the stacked position of page. With room it shifts refs and
            /// returns false. A full page returns true and leaves the median in m_nodeMid. If the
            /// insert is exactly at the half point, the new key is the median and the page stays
            /// untouched. Otherwise the new key goes in and the entry at (or just left of) the half
            /// point comes out as the median.
            /// </summary>
            private Boolean __InsertKey(NtxPage page)
            {
                NtxNode src;
                NtxNode dst;
                int uiCount = page.NodeCount;
                int uiModPos = this.m_ntxStack[this.m_uiTop].uiPos;
                short uiDstPos;
                int uiMidPos = this.m_uiHalfPage;
                int i;
                int iDelta;
                int iSrc, iDst;
                long nPage;

                // E.g. 3 keys, insert at 1: ref 4 (the free slot) is saved, refs 3..1 move to
                // 4..2, and the saved ref becomes slot 1. The old entry's left child moves to the
                // new entry, and slot 2 takes the new key's right child.
                if (uiCount < this.m_uiMaxEntry)
                {
                    uiDstPos = page.GetRef(uiCount + 1);
                    i = uiCount + 1;
                    while (i > uiModPos)
                    {
                        page.SetRef(i, page.GetRef(i - 1));
                        --i;
                    }
                    page.SetRef(uiModPos, uiDstPos);
                    dst = page.GetNode(uiModPos);
                    dst.PageNo = page.GetNode(uiModPos + 1).PageNo;
                    dst = page.GetNode(uiModPos + 1);
                    dst.PageNo = m_nodeMid.PageNo;
                    src = page.GetNode(uiModPos);
                    src.Recno = m_nodeMid.Recno;
                    src.KeyBytes = m_nodeMid.KeyBytes;
                    page.NodeCount += 1;
                    return false;
                }
                uiMidPos = m_uiHalfPage;
                if (uiModPos == m_uiHalfPage)
                    return true;
                if (uiModPos < m_uiHalfPage)
                {
                    iDelta = -1;
                    iSrc = 1;
                    iDst = -1;
                }
                else
                {
                    iDelta = 0;
                    iSrc = 0;
                    iDst = 1;
                }
                src = page.GetNode(uiMidPos + iDelta);
                dst = new NtxNode(m_uiKeySize, m_Area);
                dst.Recno = src.Recno;
                dst.KeyBytes = src.KeyBytes;
                src = page.GetNode(uiMidPos + iDelta + 1);
                dst.PageNo = src.PageNo;
                NtxNode dst1 = page.GetNode(uiMidPos + iDelta + 1);
                dst1.PageNo = page.GetNode(uiMidPos + iDelta).PageNo;
                uiDstPos = page.GetRef(uiMidPos + iDelta);
                i = uiMidPos + iDelta;
                while (i + iSrc != uiModPos)
                {
                    page.SetRef(i, page.GetRef(i + iDst));
                    i += iDst;
                }
                page.SetRef(uiModPos - (iSrc + iDst), uiDstPos);
                src = page.GetNode(uiModPos + iSrc);
                nPage = src.PageNo;
                src.PageNo = m_nodeMid.PageNo;
                src = page.GetNode(uiModPos + iSrc - 1);
                src.PageNo = nPage;
                src.Recno = m_nodeMid.Recno;
                src.KeyBytes = m_nodeMid.KeyBytes;
                m_nodeMid.Recno = dst.Recno;
                m_nodeMid.KeyBytes = dst.KeyBytes;
                m_nodeMid.PageNo = dst.PageNo;
                return true;
            }
            /// <summary>
            /// Removes the entry on top of the stack. An entry in an inner page is first
            /// overwritten by its predecessor, the last key of its left subtree, and that leaf
            /// entry is deleted instead. Refs rotate so the freed slot's ref moves to the end. A
            /// non-root page left below half a page goes to __Balance.
            /// </summary>
            private void __DeleteKey()
            {
                NtxNode lpSrc;
                long lPage = this.m_ntxStack[this.m_uiTop].lPage;
                int uiSize;
                int uiModPos = this.m_ntxStack[this.m_uiTop].uiPos;

                short uiSrcPos;
                int i;
                NtxPage lpPage;

                lpPage = this.m_PageList.Read(lPage);
                lpSrc = lpPage.GetNode(uiModPos);
                // Inner entry: a Bottom search of its left child finds the predecessor, which is
                // copied over this entry; the stack then points at the leaf slot to delete.
                if (lpSrc.PageNo != 0)
                {
                    this.__Locate(null, 0, NtxSearchMode.Bottom, lpSrc.PageNo);
                    lpPage = this.m_PageList.Read(this.m_ntxStack[this.m_uiTop].lPage);
                    lpSrc = lpPage.GetNode(this.m_ntxStack[this.m_uiTop].uiPos);
                    m_nodeMid.Recno = lpSrc.Recno;
                    m_nodeMid.KeyBytes = lpSrc.KeyBytes;
                    lpPage = m_PageList.Update(lPage);
                    lpSrc = lpPage.GetNode(uiModPos);
                    lpSrc.Recno = m_nodeMid.Recno;
                    lpSrc.KeyBytes = m_nodeMid.KeyBytes;
                    lPage = this.m_ntxStack[this.m_uiTop].lPage;
                    uiModPos = this.m_ntxStack[this.m_uiTop].uiPos;
                    lpPage = this.m_PageList.Read(lPage);
                    lpSrc = lpPage.GetNode(uiModPos);
                }
                uiSize = lpPage.NodeCount;
                uiSrcPos = lpPage.GetRef(uiModPos);
                for (i = uiModPos; i < uiSize; i++)
                    lpPage.SetRef(i, lpPage.GetRef(i + 1));
                lpPage.SetRef(uiSize, uiSrcPos);

                // An empty page keeps a count of 0.
                if (uiSize != 0)
                    --lpPage.NodeCount;

                // The stack top is left at the page end, so the position no longer names a key and
                // callers must search again.
                m_ntxStack[m_uiTop].uiCount = lpPage.NodeCount;
                m_ntxStack[m_uiTop].uiPos = lpPage.NodeCount;
                m_PageList.Write(lPage);
                if (lpPage.NodeCount < m_uiHalfPage && m_uiTop > 1)
                    __Balance();
            }

            /// <summary>
            /// Fixes an underfull page on top of the stack. An empty root's only child becomes the
            /// new root. Otherwise the parent's separator is pulled down between the page and a
            /// neighbour. If the two pages plus the separator fill exactly m_uiMaxEntry, they are
            /// merged, the right page is freed and the parent is checked next. Otherwise keys are
            /// shared out and a new separator goes back up through __AddKey.
            /// </summary>
            private void __Balance()
            {
                NtxPage pPgNext;
                NtxNode lpSrc;
                long lPage = m_ntxStack[m_uiTop].lPage;
                long lNext;
                long lPrev;
                int uiSize = m_ntxStack[m_uiTop].uiCount;
                if (uiSize >= m_uiHalfPage)
                    return;
   
                // At the root only an empty page matters: its slot 0 child becomes the root, and
                // the page is pushed onto the free chain.
                if (m_uiTop == 1)
                {
                    if (uiSize == 0)
                    {
                        NtxPage pPage;
                        pPage = m_PageList.Update(lPage);
                        lpSrc = pPage.GetNode(0);
                        m_lRoot = lpSrc.PageNo;
                        lpSrc.PageNo = m_lNextPage;
                        m_lNextPage = lPage;
                    }
                    return;
                }
                NtxPage pPage1;
                int uiMidPos = (m_ntxStack[--m_uiTop]).uiPos;
                pPage1 = m_PageList.Read(m_ntxStack[m_uiTop].lPage);
                // When the page is the parent's last child, it pairs with its left neighbour
                // through the separator to its left; otherwise it pairs with its right neighbour.
                // lPage is always the left page and lNext the right one.
                if (uiMidPos == m_ntxStack[m_uiTop].uiCount)
                {
                    lNext = pPage1.GetNode(uiMidPos).PageNo;
                    long l1 = lNext;
                    lPrev = l1;
                    uiMidPos = --(m_ntxStack[m_uiTop]).uiPos;
                    lPage = pPage1.GetNode(uiMidPos).PageNo;
                }
                else
                {
                    lPage = pPage1.GetNode(uiMidPos).PageNo;
                    long l = lPage;
                    lPrev = l;
                    lNext = pPage1.GetNode(uiMidPos + 1).PageNo;
                }
                __DelToMid(pPage1, uiMidPos);
                --(m_ntxStack[m_uiTop]).uiCount;
                m_PageList.Write(m_ntxStack[m_uiTop].lPage);
                pPage1 = m_PageList.Read(lPage);
                pPgNext = m_PageList.Read(lNext);
                {
                    NtxPage lrpPage;
                    lrpPage = m_PageList.Read(lPage);
                    pPgNext = m_PageList.Read(lNext);
                };
                short i;
                // The separator joins the underfull page: it is appended to the left page, taking
                // over the right page's first child, or prepended to the right page.
                if (lPrev == lPage)
                {
                    uiMidPos = pPage1.NodeCount;
                    lpSrc = pPage1.GetNode(uiMidPos);
                    lpSrc.Recno = m_nodeMid.Recno;
                    lpSrc.KeyBytes = m_nodeMid.KeyBytes;
                    lpSrc = pPage1.GetNode(uiMidPos + 1);
                    NtxNode lpSrc1 = pPgNext.GetNode(0);
                    lpSrc.PageNo = lpSrc1.PageNo;
                    lpSrc1.PageNo = -1;
                    ++pPage1.NodeCount;
                }
                else
                {
                    uiSize = pPgNext.NodeCount;
                    i = pPgNext.GetRef(uiSize + 1);
                    for (int j = uiSize + 1; j > 0; j--)
                    {
                        pPgNext.SetRef(j, pPgNext.GetRef(j - 1));
                    }

                    pPgNext.SetRef(0, i);
                    lpSrc = pPgNext.GetNode(0);
                    lpSrc.Recno = m_nodeMid.Recno;
                    lpSrc.KeyBytes = m_nodeMid.KeyBytes;
                    lpSrc.PageNo = -1;
                    ++pPgNext.NodeCount;
                }
                uiMidPos = pPage1.NodeCount;
                uiSize = uiMidPos + pPgNext.NodeCount;
                // Both pages plus the separator make exactly one full page. The right page's
                // entries move onto the left one, the right page goes on the free chain, and
                // __Balance continues at the parent.
                if (uiSize == m_uiMaxEntry)
                {
                    uiSize = 0;
                    lpSrc = pPage1.GetNode(uiMidPos);
                    NtxNode dst = pPgNext.GetNode(uiSize);
                    while (uiMidPos < m_uiMaxEntry)
                    {
                        lpSrc.Recno = dst.Recno;
                        lpSrc.KeyBytes = dst.KeyBytes;
                        ++uiSize;
                        ++uiMidPos;
                        lpSrc = pPage1.GetNode(uiMidPos);
                        dst = pPgNext.GetNode(uiSize);
                        lpSrc.PageNo = dst.PageNo;
                    }
                    pPage1.NodeCount = m_uiMaxEntry;
                    dst = pPgNext.GetNode(0);
                    dst.PageNo = m_lNextPage;
                    m_lNextPage = lNext;
                    m_PageList.Write(lPage);
                    m_PageList.Write(lNext);
                    __Balance();
                    return;
                }
                // Otherwise keys are redistributed so the left page holds (total - 1) / 2, e.g. 29
                // of 60. The key at the boundary becomes the new separator in m_nodeMid and is
                // inserted into the parent, which is on top of the stack after the pop above.
                int uiNewSize = (uiSize - 1) / 2;
                NtxNode lpDst;
                if (uiMidPos <= uiNewSize)
                {
                    uiSize = 0;
                    lpSrc = pPage1.GetNode(uiMidPos);
                    lpDst = pPgNext.GetNode(uiSize);
                    while (uiMidPos < uiNewSize)
                    {
                        lpSrc.Recno = lpDst.Recno;
                        lpSrc.KeyBytes = lpDst.KeyBytes;
                        ++uiSize;
                        ++uiMidPos;
                        lpSrc = pPage1.GetNode(uiMidPos);
                        lpDst = pPgNext.GetNode(uiSize);
                        lpSrc.PageNo = lpDst.PageNo;
                    }
                    pPage1.NodeCount = uiMidPos;
                    lpDst = pPgNext.GetNode(uiSize);
                    m_nodeMid.Recno = lpDst.Recno;
                    m_nodeMid.KeyBytes = lpDst.KeyBytes;
                    ++uiSize;
                    uiNewSize = pPgNext.NodeCount;
                    uiMidPos = 0;
                    for (; uiSize <= uiNewSize; ++uiSize)
                    {
                        i = pPgNext.GetRef(uiMidPos);
                        pPgNext.SetRef(uiMidPos, pPgNext.GetRef(uiSize));
                        pPgNext.SetRef(uiSize, i);
                        ++uiMidPos;
                    }
                    pPgNext.NodeCount = uiMidPos - 1;
                }
                else
                {
                    uiSize = pPgNext.NodeCount;
                    ++uiNewSize;
                    while (uiMidPos > uiNewSize)
                    {
                        i = pPgNext.GetRef(uiSize + 1);
                        for (int j = uiSize + 1; j > 0; j--)
                        {
                            pPgNext.SetRef(j, pPgNext.GetRef(j - 1));
                        }
                        pPgNext.SetRef(0, i);
                        lpSrc = pPgNext.GetNode(1);
                        lpSrc.PageNo = pPage1.GetNode(uiMidPos).PageNo;
                        --uiMidPos;
                        lpDst = pPgNext.GetNode(0);
                        lpSrc = pPage1.GetNode(uiMidPos);
                        lpDst.Recno = lpSrc.Recno;
                        lpDst.KeyBytes = lpSrc.KeyBytes;
                        ++uiSize;
                    }
                    lpSrc = pPgNext.GetNode(0);
                    lpDst = pPage1.GetNode(uiMidPos);
                    lpSrc.PageNo = lpDst.PageNo;
                    pPgNext.NodeCount = uiSize;
                    --uiMidPos;
                    lpSrc = pPage1.GetNode(uiMidPos);
                    m_nodeMid.Recno = lpSrc.Recno;
                    m_nodeMid.KeyBytes = lpSrc.KeyBytes;
                    pPage1.NodeCount = uiMidPos;
                }
                m_nodeMid.PageNo = lNext;
                m_PageList.Write(lPage);
                m_PageList.Write(lNext);
                __AddKey();
            }

            /// <summary>
            /// Takes the entry at uiPos out of a parent page into m_nodeMid. After the refs shift,
            /// slot uiPos points at the removed entry's left child.
            /// </summary>
            private void __DelToMid(NtxPage page, int uiPos)
            {
                long lOldPage;
                short uiOldPos;
                NtxNode lpSrc;
                int uiItems;
                int i;

                lpSrc = page.GetNode(uiPos);
                m_nodeMid.Recno = lpSrc.Recno;
                m_nodeMid.KeyBytes = lpSrc.KeyBytes;
                uiItems = page.NodeCount;
                lOldPage = lpSrc.PageNo;
                uiOldPos = page.GetRef(uiPos);
                for (i = uiPos; i < uiItems; i++)
                    page.SetRef(i, page.GetRef(i + 1));
                page.SetRef(uiItems, uiOldPos);
                lpSrc = page.GetNode(uiPos);
                lpSrc.PageNo = lOldPage;
                page.NodeCount -= 1;

            }

            /// <summary>
            /// Writes one empty page at the end of the file and makes it the root; the file size
            /// advances by one page.
            /// </summary>
            private Boolean __CreateEmpty()
            {
                m_lRoot = m_lFileSize;
                m_lFileSize += NTXHEADER_SIZE;
                NtxLevel level = new NtxLevel(this);
                level.InitRefs(m_uiMaxEntry, m_uiEntrySize);
                level.Write(m_lRoot);
                ClearStack();
                return true;
            }

            /// <summary>
            /// Spreads lKeys over the levels from uiLevel down. This level keeps lKeys / uiBOrder
            /// keys, one more while ExtraKeys lasts. Keys / Exp of them become separators
            /// (Parents), and the rest, spread over Parents + 1 pages, goes to the level below. The
            /// level's pending page is written first and its count reset.
            /// </summary>
            private void __RecalcLevel(int uiLevel, int lKeys, int uiBOrder)
            {
                NtxLevel pLevel = m_lpLevels[uiLevel];
                pLevel.Write(pLevel.PageNo);
                pLevel.NodeCount = 0;
                pLevel.BaseKeys = lKeys / uiBOrder;
                pLevel.ExtraKeys = lKeys - (pLevel.BaseKeys * uiBOrder);
                pLevel.Keys = pLevel.BaseKeys;
                if (pLevel.ExtraKeys > 0)
                {
                    --pLevel.ExtraKeys;
                    ++pLevel.Keys;
                }

                pLevel.Parents = pLevel.Keys / pLevel.Exp;
                if (uiLevel > 0)
                    __RecalcLevel(uiLevel - 1, pLevel.Keys - pLevel.Parents, pLevel.Parents + 1);
            }
            /// <summary>
            /// Starts a new page at uiLevel after its separator went up. While ExtraKeys remain,
            /// the next page also gets the extra key. Once they run out, Keys drops back to
            /// BaseKeys and Parents is computed again. The levels below are then replanned for the
            /// next page.
            /// </summary>
            private void __ResetLevel(int uiLevel)
            {
                NtxLevel pLevel = m_lpLevels[uiLevel];
                pLevel.Write(pLevel.PageNo);
                pLevel.NodeCount = 0;

                if (pLevel.ExtraKeys > 0)
                {
                    --pLevel.ExtraKeys;
                    if (uiLevel > 0)
                        __RecalcLevel(uiLevel - 1, pLevel.Keys - pLevel.Parents, pLevel.Parents + 1);
                    return;
                }
                if (pLevel.Keys == pLevel.BaseKeys)
                {
                    if (uiLevel > 0)
                        __RecalcLevel(uiLevel - 1, pLevel.Keys - pLevel.Parents, pLevel.Parents + 1);
                    return;
                }
                else
                {
                    pLevel.Keys = pLevel.BaseKeys;
                    pLevel.Parents = pLevel.Keys / pLevel.Exp;
                    if (uiLevel > 0)
                        __RecalcLevel(uiLevel - 1, pLevel.Keys - pLevel.Parents, pLevel.Parents + 1);
                }
            }

            /// <summary>
            /// Stores the scope value and its key bytes, or clears the scope when itmScope is null.
            /// The converted length is kept so string scopes compare as prefixes.
            /// </summary>
            public bool SetOrderScope(object itmScope, DBOrderInfo uiScope)
            {
                int iLen = 0;
                bool f = true;
                switch (uiScope)
                {
                    case DBOrderInfo.DBOI_SCOPETOP:
                        m_itmTopScope = itmScope;
                        this.m_fTopScope
                            = (itmScope != null);
                        if (itmScope != null)
                        {
                            m_abTopScope = new byte[MAX_KEY_LEN + 1];
                            __ValToStr(itmScope, m_uiKeySize, m_uiKeyDec, m_abTopScope, m_fAnsi, ref iLen);
                            m_nTopScopeSize = iLen;
                        }
                        break;
                    case DBOrderInfo.DBOI_SCOPEBOTTOM:
                        m_itmBottomScope=itmScope;
                        this.m_fBottomScope
                            = (itmScope != null);
                        if (itmScope != null)
                        {
                            m_abBottomScope = new byte[MAX_KEY_LEN + 1];
                            __ValToStr(itmScope, m_uiKeySize, m_uiKeyDec, m_abBottomScope, m_fAnsi, ref iLen);
                            m_nBottomScopeSize = iLen;
                        }
                        break;
                    default:
                        f = false;
                        break;
                }

                return f;
            }


            /// <summary>
            /// Position of the current key counted from the top scope, 1-based, or 0 when the known
            /// key lies outside the scopes. It counts keys before the current one, seeks the top
            /// scope and counts keys before that, then returns the difference plus 1. E.g. current
            /// key 15th and scope start 11th gives 5. The seek moves the record pointer.
            /// </summary>
            private uint __ScopePos()
            {
                uint ulPos, ulCount;
                long lLen;

                if (m_fTopScope)
                {
                    lLen = TCMP(m_abKnownKey, m_abTopScope, m_nTopScopeSize);
                    if (lLen < 0)
                        return 0;
                }
                if (m_fBottomScope)
                {
                    lLen = TCMP(m_abKnownKey, m_abBottomScope, m_nBottomScopeSize);
                    if (lLen > 0)
                        return 0;
                }
                ulPos = ulCount = 1;
                /* get items before current item */
                while (__ItemPos(ref ulPos, false))
                {
                };

                /* get items before top scope */
                if (m_fTopScope)
                {
                    __ScopeSeek(DBOrderInfo.DBOI_SCOPETOP);
                    while (__ItemPos(ref ulCount, false))
                    {
                    };
                }
                /* number of items between
                the bottom of SCOPE */
                return ulPos - ulCount + 1;
            }
            /// <summary>
            /// Skips lNumKeys keys inside the scopes, applying deleted and filter settings through
            /// __SkipFilter, and returns the record reached (0 for none). Going past the bottom
            /// scope sets EOF and returns the starting or last in-scope record. Going before the
            /// top scope sets BOF and steps forward again to the first key.
            /// </summary>
            private uint __ScopeSkip(int lNumKeys)
            {
                uint lRec = 0;
                NtxSkipDirection iPolar;
                int lRes;
                bool fDeleted = RT_Deleted;
                uint lRecNo = m_Area.m_lRecno;
                // A single forward step, as the counting loops use. The known key now belongs to
                // the new record and is tested against the bottom scope.
                if (lNumKeys == 1)
                {
                    lRec = __XNextKey(false, NtxSkipDirection.Forward);
                    if (fDeleted || this.m_Area.m_dbfi.fFilter)
                        lRec = __SkipFilter(lRec, 1);
                    if (lRec == 0)
                    {
                        m_Area.m_fEof = true;
                        return 0;
                    }

                    /* Nnow we have to check if the next
                    * record is in 'downward' scope
                    */
                    if (m_fBottomScope)
                    {
                        lRes = TCMP(m_abKnownKey, m_abBottomScope, m_nBottomScopeSize);
                        if (lRes > 0)
                        {
                            m_Area.m_fEof = true;
                            return lRecNo;
                        }
                    }
                }
                else
                {
                    if (lNumKeys < 0)
                    {
                        lNumKeys = -lNumKeys;
                        iPolar = NtxSkipDirection.Backward;
                    }
                    else
                        iPolar = NtxSkipDirection.Forward;
                    fDeleted = RT_Deleted;
                    if (lNumKeys != 0)
                    {
                        do
                        {
                            lRec = __XNextKey(false, iPolar);
                            if (fDeleted || m_Area.m_dbfi.fFilter)
                                lRec = __SkipFilter(lRec, (int)iPolar);
                            --lNumKeys;
                            if (iPolar == NtxSkipDirection.Backward)
                            {
                                /* Just a little... Now we have to check if the previous
                                * record is in ' upward' scope.
                                */
                                if (m_fTopScope)
                                {
                                    lRes = TCMP(m_abKnownKey, m_abTopScope, m_nTopScopeSize);
                                    if (lRes < 0)
                                    {
                                        /* we have found bof, now in fact it means the FIRST RECORD
                                        * IN THE WHOLE TAG (in any scope) so we do not have to think
                                        * of scope
                                        */
                                        lRec = __XNextKey(false, NtxSkipDirection.Forward); /* point this to the first record */
                                        m_Area.m_fBof = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (m_fBottomScope)
                                {
                                    if (lRec == 0)
                                    {
                                        /* well... eof() */
                                        m_Area.m_fEof = true;
                                        return lRecNo;
                                    }
                                    lRes = TCMP(m_abKnownKey, m_abBottomScope, m_nBottomScopeSize);
                                    m_Area.m_fBof = false;
                                    if (lRes > 0)
                                    {
                                        m_Area.m_fEof = true;
                                        return lRecNo;
                                    }
                                    lRecNo = lRec;
                                }
                            }
                            if (lRec == 0)
                                break;
                        }
                        while (lNumKeys != 0);
                    }
                    else
                    {
                        lRec = 0;
                    }
                }
                return lRec;
            }
            /// <summary>
            /// Positions on a scope bound. Without a bound it is a plain GoTop or GoBottom.
            /// Otherwise it soft-seeks the bound, with fLast for the bottom so it lands on the last
            /// match. A record outside the scope then moves to phantom record 0 with m_fFound
            /// false.
            /// </summary>
            private bool __ScopeSeek(DBOrderInfo uiScope)
            {
                bool f = true;
                bool fSeek;

                object lpval;

                DBSEEKINFO dbsi = new DBSEEKINFO();

                if (uiScope == DBOrderInfo.DBOI_SCOPETOP)
                {
                    lpval = m_itmTopScope;
                    if (lpval == null)
                    {
                        f = GoTop();
                        fSeek = false;
                    }
                    else
                    {
                        dbsi.fLast = false;
                        fSeek = true;
                    }
                }
                else
                {
                    lpval = m_itmBottomScope;
                    if (lpval == null)
                    {
                        f = GoBottom();
                        fSeek = false;
                    }
                    else
                    {
                        dbsi.fLast = true;
                        fSeek = true;
                    }
                }

                if (fSeek)
                {
                    dbsi.lpval = lpval;
                    dbsi.fSoft = true;
                    f = __Seek(dbsi, lpval);
                    m_Area.m_fFound = __IsInScope();
                    if (!m_Area.m_fFound)
                        m_Area.GoTo(0);
                }

                return f;
            }

            /// <summary>
            /// Decides whether a soft seek landed inside the scope. An exact find counts. Otherwise
            /// any real record counts when there is no bottom scope; with one, only when its key is
            /// not above the bottom bound.
            /// </summary>
            private bool __IsInScope()
            {
                bool f = m_Area.m_fFound;

                if (!f && (m_Area.m_lRecno != 0))
                {
                    if (m_fBottomScope)
                    {
                        object lpval = m_itmBottomScope;
                        __ValToStr(lpval, m_uiKeySize, m_uiKeyDec, m_abNewKey, m_fAnsi);
                        int l = TCMP(m_abNewKey, m_abKnownKey, m_uiKeySize);
                        if (l >= 0)
                            f = true;
                    }
                    else
                    {
                        f = true;
                    }
                }
                return f;
            }
            /// <summary>
            /// Counts keys in the order, applying scopes and deleted and filter settings, and
            /// restores the record pointer. It holds the read lock when shared.
            /// </summary>
            internal bool __CountRecs(ref uint lplRecs)
            {
                bool f = true;
                /* for proper saving */
                m_Area.GoCold();
                /* point to the top */
                uint lRecNo = this.Recno;

                if (m_fShared)
                {
                    f = __LockForRead();
                    if (!f)
                        return false;
                }
                // With scopes, the count is the position of the last in-scope key, taken from a
                // bottom-scope seek and __ScopePos.
                if (m_fTopScope || m_fBottomScope)
                {
                    __ScopeSeek(DBOrderInfo.DBOI_SCOPEBOTTOM);
                    lplRecs = __ScopePos();
                }
                else
                {
                    bool fDeleted = RT_Deleted;
                    if ((fDeleted) || m_Area.m_dbfi.fFilter)
                    {
                        // With filters or hidden deleted records, every visible key is walked with
                        // __ScopeSkip(1); a record number above the record count ends the walk.
                        m_Area.SkipFilter(1);
                        lRecNo = this.Recno;
                        lplRecs = 0;
                        if (!m_Area.m_fEof)
                        {
                            uint lRec = __LocateKey(null, 0, NtxSearchMode.Top);
                            f = m_Area.GoToId(lRec);
                            if (f)
                                f = m_Area.SkipFilter(1);
                            lRec = this.Recno;
                            uint lRecMax = this.m_Area.m_lRecCount;
                            ++lRecMax;
                            uint lCurRec = 0;
                            while (lRec != 0 && lRec < lRecMax)
                            {
                                ++lCurRec;
                                lRec = __ScopeSkip(1);
                            }

                            lplRecs = lCurRec;
                        }
                    }
                    else
                    {
                        // Plain count: the position of the last key equals the number of keys, and
                        // an order at EOF after GoBottom counts 0.
                        m_Area.GoBottom();
                        lplRecs = 0;
                        if (!m_Area.m_fEof)
                        {
                            lplRecs = 1;
                            while (this.__ItemPos(ref lplRecs, false)) ;
                        }
                    }
                }
                m_Area.GoTo(lRecNo);

                if (m_fShared)
                    f = __UnLockForRead();
                return f;
            }
            /// <summary>
            /// Returns the 1-based position in this order of the current record, or of lplPos when
            /// that is non-zero, holding the read lock meanwhile. Scoped orders use __ScopePos,
            /// filtered ones step from the top with __ScopeSkip(1) until the record is met, and
            /// plain ones sum with __ItemPos.
            /// </summary>
            public bool __RecPos(ref uint lplPos)
            {
                m_Area.GoCold();
                uint lRecNo = Recno;
                if (!__LockForRead())
                    return false;
                uint lRec = lplPos;
                if (lRec == 0)
                    lRec = this.Recno;
                if (m_uiTop == 0)
                {
                    __GoSelf(lRec);
                }

                bool f;
                if (m_fTopScope || m_fBottomScope)
                {
                    lplPos = __ScopePos();
                }
                else
                {
                    bool fDeleted = RT_Deleted;
                    if ((fDeleted) || m_Area.m_dbfi.fFilter)
                    {
                        m_Area.SkipFilter(1);
                        lRecNo = Recno;
                        lplPos = 0;
                        if (!m_Area.m_fEof)
                        {
                            lRec = __LocateKey(null, 0, NtxSearchMode.Top);
                            f = m_Area.GoToId(lRec);
                            if (f)
                                m_Area.SkipFilter(1);
                            lRec = Recno;
                            uint lRecMax = m_Area.m_lRecCount;
                            ++lRecMax;
                            uint lCurRec = 1;
                            for (; (lRec != 0) && (lRec != lRecNo); lCurRec++)
                            {
                                lRec = __ScopeSkip(1);
                            }
                            lplPos = lCurRec;
                        }
                    }
                    else
                    {
                        lplPos = 1;
                        while (__ItemPos(ref lplPos, false)) ;
                    }
                }
                m_Area.GoToId(lRecNo);
                f = __UnLockForRead();
                return f;
            }

            /// <summary>
            /// With a bottom scope the scope seek decides. Otherwise the last key is located under
            /// the read lock, and SkipFilter(-1) backs off hidden records. The finally block
            /// releases the lock on every return.
            /// </summary>
            public bool GoBottom()
            {
                uint lRec = 0;
                bool f;
                bool fExLock = false;
                try
                {
                    if (m_fBottomScope)
                    {
                        f = __ScopeSeek(DBOrderInfo.DBOI_SCOPEBOTTOM);
                        return f;
                    }
                    m_Area.GoCold();
                    m_Area.m_fTop = false;
                    m_Area.m_fBottom = true;
                    fExLock = __LockForRead();
                    if (!fExLock)
                        return false;
                    lRec = this.__LocateKey(null, 0, NtxSearchMode.Bottom);
                    f = m_Area.GoToId(lRec);
                    if (f)
                        f = m_Area.SkipFilter(-1);
                }
                finally
                {
                    if (fExLock)
                        __UnLockForRead();
                }
                return f;

            }
            /// <summary>
            /// With a top scope the scope seek decides, and a miss sets BOF. Otherwise the first
            /// key is located under the read lock, and SkipFilter(1) moves past hidden records.
            /// </summary>
            public bool GoTop()
            {
                bool f = false;
                uint lRec = 0;
                bool fExLock = false;
                try
                {
                    m_Area.GoCold();
                    if (m_fTopScope)
                    {
                        f = __ScopeSeek(DBOrderInfo.DBOI_SCOPETOP);
                        if (!m_Area.m_fFound)
                            m_Area.m_fBof = true;
                        return f;
                    }
                    m_Area.m_fTop = true;
                    m_Area.m_fBottom = false;
                    fExLock = __LockForRead();
                    if (!fExLock)
                        return false;
                    lRec = this.__LocateKey(null, 0, NtxSearchMode.Top);
                    f = m_Area.GoToId(lRec);
                    if (f)
                        f = m_Area.SkipFilter(1);
                }
                finally
                {
                    if (fExLock)
                        f = __UnLockForRead();
                }
                return f;


            }
            /// <summary>
            /// Skips lCount keys in index order. Starting from an invalid record, a backward skip
            /// begins at the last key and counts it as the first step, while a forward skip stays
            /// at record 0. Scoped skips go through __ScopeSkip, and the BOF/EOF flags it changed
            /// are applied again after GoToId.
            /// </summary>
            public Boolean SkipRaw(int lCount)
            {
                uint lPos = 0;
                bool f;
                int lSaveCount;

                bool fExLock = false;

                bool fTopSave = false;
                bool fBottomSave = false;

                bool fSetTop = false;
                bool fSetBottom = false;
                try
                {
                    lSaveCount = lCount;
                    m_Area.GoCold();
                    /* Exclusive lock */
                    fExLock = __LockForRead();
                    if (!fExLock)
                        return false;
                    if (!m_Area.m_fValid)
                    {
                        /* The record and the tag are invalid
                        * let's GO BOTTOM/TOP
                        */
                        if (lCount < 0)
                        {
                            lPos = this.__LocateKey(null, 0, NtxSearchMode.Bottom);
                            ++lCount;
                        }
                        else
                        {
                            lPos = 0;
                            lCount = 0;
                        }
                    }
                    else if (m_uiTop == 0)
                        __GoSelf(Recno);
                    if (lSaveCount != 0)
                    {
                        if (m_fTopScope || m_fBottomScope)
                        {
                            fTopSave = m_Area.m_fBof;
                            fBottomSave = m_Area.m_fEof;
                            lPos = this.__ScopeSkip(lCount);

                            if (fTopSave != m_Area.m_fBof)
                            {
                                fSetTop = true;
                                fTopSave = m_Area.m_fBof;
                            }
                            else
                                fSetTop = false;

                            if (fBottomSave != m_Area.m_fEof)
                            {
                                fSetBottom = true;
                                fBottomSave = m_Area.m_fEof;
                            }
                            else
                                fSetBottom = false;
                        }
                        else if (lCount != 0)
                        {
                            lPos = this.__NextKey(lCount);
                        }
                    }
                    f = m_Area.GoToId(lPos);
                    if ((m_fTopScope) || (m_fBottomScope))
                    {
                        if (fSetTop)
                            m_Area.m_fBof = fTopSave;
                        if (fSetBottom)
                            m_Area.m_fEof = fBottomSave;
                    }
                }
                finally
                {
                    if (fExLock)
                        f = __UnLockForRead();
                }
                return f;
            }
            #region Manipulation
            /// <summary>
            /// Finds the entry of lRecno under key abKey. A Left search lands on the first equal
            /// key, and the walk goes forward until that record or the end. Returns 0 when the
            /// record is not found.
            /// </summary>
            private uint __GoRecord(byte[] abKey, int uiLen, uint lRecno)
            {
                uint llRec = this.__LocateKey(abKey, uiLen, NtxSearchMode.Left);
                while ((llRec > 0) && ((llRec) != lRecno))
                    llRec = this.__XNextKey(false, NtxSkipDirection.Forward);
                return llRec;

            }
            /// <summary>
            /// Rebuilds the stack path to lRecno: saves its key, searches by it, and on failure
            /// searches again without a key. A plain index raises ERDD_ORDER_POSITION when the
            /// record has no entry. Unique, conditional or scoped orders may lack the entry without
            /// an error and only lose the position.
            /// </summary>
            private Boolean __GoSelf(uint lRecno)
            {
                bool f = true;
                __KeySave(lRecno);
                if (__GoRecord(m_abKnownKey, m_uiKeySize, lRecno) != lRecno
                    && __GoRecord(null, 0, lRecno) != lRecno)
                {
                    if (!m_fUnique && !m_fConditional && !m_fPartial)
                    {
                        ErrorInfo er = m_Area.__GenError(GenCodes.EG_CORRUPTION, SubCodes.ERDD_ORDER_POSITION, m_strFileName);

                        er.CanDefault = true;
                        er.Tries = 1;

                        f = m_Area.Error(er, false);
                    }
                    m_uiTop = 0;
                }
                return f;
            }
            /// <summary>
            /// Goes to the record and lets the area skip deleted or filtered records in direction
            /// iPolar; returns the record it stops on.
            /// </summary>
            private uint __SkipFilter(uint uiRecno, int iPolar)
            {
                if (this.m_Area.GoTo(uiRecno))
                {
                    m_Area.SkipFilter(iPolar);
                    uiRecno = Recno;
                }
                return uiRecno;
            }
            #endregion
            #region Position
            /// <summary>
            /// Seeks a value by converting it to key bytes and checking it against the scopes.
            /// Below the top scope, a soft seek lands on the scope start and any other seek goes to
            /// record 0. Above the bottom scope it goes to record 0. Otherwise __Seek does the
            /// search.
            /// </summary>
            public Boolean Seek(DBSEEKINFO lpdbsi)
            {
                Byte[] lpbNewKey;
                bool f;
                int iLen = 0;
                lpbNewKey = new byte[MAX_KEY_LEN];
                f = __ValToStr(lpdbsi.lpval, m_uiKeySize, m_uiKeyDec, lpbNewKey, m_fAnsi, ref iLen);
                if (!f)
                {
                    m_Area.PostError(GenCodes.EG_DATATYPE, SubCodes.ERDD_INVALIDKEY, m_strFileName);
                    return false;
                }

                int l;
                if (m_fTopScope)
                {
                    l = TCMP(lpbNewKey, m_abTopScope, m_uiKeySize);
                    if (l < 0)
                    {
                        if (lpdbsi.fSoft)
                        {
                            f = __ScopeSeek(DBOrderInfo.DBOI_SCOPETOP);
                            return f;
                        }
                        return (m_Area.GoToId(0));
                    }
                }
                if (m_fBottomScope)
                {
                    l = TCMP(lpbNewKey, m_abBottomScope, m_uiKeySize);
                    if (l > 0)
                        return (m_Area.GoToId(0));
                }

                f = __Seek(lpdbsi, lpbNewKey);
                return f;

            }
            /// <summary>
            /// Core seek under the read lock. A string shorter than the key gets a filler byte and
            /// becomes a soft prefix seek. The LeftFound mode used for soft seeks returns the next
            /// key when none matches. m_fFound comes from comparing key prefixes, and fLast walks
            /// forward to the last equal key.
            /// </summary>
            private bool __Seek(DBSEEKINFO lpdbsi, byte[] abNewKey)
            {
                uint lRec = 0;
                Boolean f = false;
                bool fFound = false;
                int l;
                bool fExLock = false;
                int iLen1 = 0;
                int j = 0;
                int iLen3 = 0;
                bool fDeleted;
                byte tmp;
                int iLen2;
                uint l1 = 0;
                bool fSaveSoft = false;
                try
                {
                    fDeleted = RT_Deleted;
                    m_Area.GoCold();
                    fExLock = this.__LockForRead();
                    if (!fExLock)
                        return false;
                    // Shared mode forgets the known key, since other processes may have moved
                    // entries.
                    if (m_fShared)
                        m_lKnownRec = 0;
                    bool fFixedString = false;

                    if ((lpdbsi.lpval.GetType()) == typeof(string))
                    {
                        iLen2 = ((string)lpdbsi.lpval).Length;
                        iLen3 = iLen2;
                        // E.g. key width 10 seeking 'AB' on an ascending order searches 'AB' +
                        // 0x01 over 3 bytes, so the first key starting with 'AB' is the first key
                        // at or after it.
                        if (iLen2 < m_uiKeySize)
                        {
                            fFixedString = true;
                            if (m_fDescending)
                                abNewKey[iLen2] = MAX_BYTE;
                            else
                                abNewKey[iLen2] = MIN_BYTE;

                            iLen3 = iLen2 + 1;
                            fSaveSoft = lpdbsi.fSoft;
                            lpdbsi.fSoft = true;
                        }
                    }
                    else
                    {
                        iLen2 = m_uiKeySize;
                        iLen3 = iLen2;
                    }

                    lRec = this.__LocateKey(abNewKey, iLen3,
                        (lpdbsi.fSoft ? NtxSearchMode.LeftFound : NtxSearchMode.Left));

                    m_Area.GoToId(lRec);
                    // Deleted and filter settings may move forward past the located record.
                    if ((fDeleted) || m_Area.m_dbfi.fFilter)
                    {
                        m_Area.SkipFilter(1);
                        lRec = Recno;
                    }
                    if (m_Area.m_fValid)
                    {
                        if (fDeleted || m_Area.m_dbfi.fFilter || lpdbsi.fSoft || lpdbsi.fLast)
                        {
                            __ValToStr(lpdbsi.lpval, m_uiKeySize, m_uiKeyDec, m_abNewKey, m_fAnsi, ref  m_uiNewKeyLen);
                            l = TCMP(abNewKey, m_abKnownKey, iLen2);
                            fFound = (l == 0);
                            if (fFixedString && !fFound)
                            {
                                if (m_fDescending)
                                {
                                    m_abNewKey[iLen2] = MAX_BYTE;
                                    tmp = m_abKnownKey[iLen2];
                                    m_abKnownKey[iLen2] = MIN_BYTE;
                                    iLen1 = TCMP(abNewKey, m_abKnownKey, iLen3);
                                    if ((l < 0) && (iLen1 > 0))
                                        fFound = true;

                                    if (!fFound)
                                    {
                                        m_abNewKey[iLen2] = MIN_BYTE;
                                        m_abKnownKey[iLen2] = MAX_BYTE;
                                        j = TCMP(abNewKey, m_abKnownKey, iLen3);
                                        if ((l > 0) && (j < 0))
                                            fFound = true;
                                    }
                                }
                                else
                                {
                                    m_abNewKey[iLen2] = MIN_BYTE;
                                    tmp = m_abKnownKey[iLen2];
                                    m_abKnownKey[iLen2] = MAX_BYTE;
                                    j = TCMP(m_abNewKey, m_abKnownKey, iLen3);
                                    if (l > 0 && iLen1 < 0)
                                        fFound = true;
                                    if (!fFound)
                                    {
                                        m_abNewKey[iLen2] = MAX_BYTE;
                                        m_abKnownKey[iLen2] = MIN_BYTE;
                                        j = TCMP(m_abNewKey, m_abKnownKey, iLen3);
                                        if (l < 0 && j > 0)
                                            fFound = true;
                                    }
                                }
                                // Filler bytes are reset and the caller's soft flag is restored.
                                m_abNewKey[iLen2] = 0x00;
                                m_abKnownKey[iLen2] = tmp;
                                lpdbsi.fSoft = fSaveSoft;
                            }
                            if (fFound)
                            {
                                // Last-match seek: steps forward while keys equal the seek value,
                                // then settles on l1, the last equal record seen.
                                if (lpdbsi.fLast)
                                {
                                    while (l == 0)
                                    {
                                        l1 = lRec;
                                        lRec = __NextKey(1);
                                        if (fDeleted || m_Area.m_dbfi.fFilter)
                                        {
                                            lRec = __SkipFilter(lRec, 1);
                                            if (m_Area.m_fEof || lRec == l1)
                                                break;
                                        }
                                        if (lRec == 0)
                                            break;
                                        l = TCMP(m_abNewKey, m_abKnownKey, iLen2);
                                        if (l != 0)
                                        {
                                            lRec = __NextKey(-1);
                                            break;
                                        }
                                    }
                                    lRec = l1;
                                    f = m_Area.GoToId(lRec);
                                    if (lRec != 0)
                                        fFound = true;
                                }
                            }
                            else if (lpdbsi.fLast)
                            {
                                j = l;
                                lRec = __NextKey(-1);
                                l = TCMP(m_abNewKey, m_abKnownKey, iLen2);
                                fFound = (l == 0);
                                if (fFound)
                                    f = m_Area.GoToId(lRec);
                                else if (j == -l)
                                {
                                    fFound = true;
                                    f = m_Area.GoToId(lRec);
                                }
                                else
                                    f = m_Area.GoToId(0);
                            }
                            else if (!lpdbsi.fSoft)
                                f = m_Area.GoToId(0);
                        }
                        else
                        {
                            l = TCMP(abNewKey, m_abKnownKey, iLen2);
                            fFound = (l == 0);
                        }
                    }
                    else
                        fFound = false;
                    // An invalid record keeps no path, so the next move searches again.
                    if (!m_Area.m_fValid)
                        m_uiTop = 0;
                    // BOF is set only for an empty table; m_fFound reports the exact or accepted
                    // prefix match.
                    m_Area.m_fBof = m_Area.m_lRecCount == 0;
                    m_Area.m_fFound = fFound;
                }
                finally
                {
                    if (fExLock)
                        f = __UnLockForRead();
                }
                return f;
            }

            /// <summary>
            /// Steps lNumKeys keys forward or back along the stack path and returns the record
            /// reached. It returns 0 past either end, and 0 for a count of 0.
            /// </summary>
            private uint __NextKey(int lNumKeys)
            {
                uint lRec;
                if (lNumKeys == 1)
                {
                    lRec = __XNextKey(false, NtxSkipDirection.Forward);
                }
                else
                {
                    NtxSkipDirection iPolar;
                    if (lNumKeys < 0)
                    {
                        lNumKeys = -lNumKeys;
                        iPolar = NtxSkipDirection.Backward;
                    }
                    else
                        iPolar = NtxSkipDirection.Forward;
                    if (0 != lNumKeys)
                    {
                        do
                        {
                            lRec = __XNextKey(false, iPolar);
                            --lNumKeys;
                            if (lRec == 0)
                                break;
                        }
                        while (lNumKeys != 0);
                    }
                    else
                        lRec = 0;
                }
                return lRec;
            }

            /// <summary>
            /// One in-order step. Forward moves past the current slot. A slot with a child leads to
            /// that child's first key; an exhausted page pops to the first ancestor with keys left
            /// and returns its key. Backward descends to the last key of the left child when there
            /// is one, otherwise moves left, popping ancestors that sit at position 0. Returns 0
            /// once the path is empty.
            /// </summary>
            private uint __XNextKey(Boolean fThisPage, NtxSkipDirection iPolar)
            {
                if (m_uiTop == 0)
                    return 0;
                NtxPage pPage;
                pPage = m_PageList.Read(m_ntxStack[m_uiTop].lPage);
                NtxNode src = pPage.GetNode(m_ntxStack[m_uiTop].uiPos);
                // fThisPage returns the key at the current position, after stepping left by one
                // when going backward; it is used right after popping to an ancestor.
                if (fThisPage)
                {
                    if (iPolar == NtxSkipDirection.Backward)
                    {
                        --m_ntxStack[m_uiTop].uiPos;
                        src.Fill(m_ntxStack[m_uiTop].uiPos, pPage);
                    }
                    if (m_lKnownRec != src.Recno)
                        __SaveRecordState(src);
                    return src.Recno;
                }
                if (iPolar == NtxSkipDirection.Forward)
                {
                    ++m_ntxStack[m_uiTop].uiPos;
                    src.Fill(m_ntxStack[m_uiTop].uiPos, pPage);
                    if (src.PageNo != 0)
                        return __Locate(null, 0, NtxSearchMode.Top, src.PageNo);
                    if (m_ntxStack[m_uiTop].uiPos == m_ntxStack[m_uiTop].uiCount)
                    {
                        while (m_uiTop != 0 && m_ntxStack[m_uiTop].uiPos == m_ntxStack[m_uiTop].uiCount)
                        {
                            PopPage();
                        }
                        return __XNextKey(true, NtxSkipDirection.Forward);
                    }
                    if (m_lKnownRec != src.Recno)
                        __SaveRecordState(src);
                    return src.Recno;
                }
                if (src.PageNo != 0)
                    return __Locate(null, 0, NtxSearchMode.Bottom, src.PageNo);
                if (m_ntxStack[m_uiTop].uiPos == 0)
                {
                    while (m_uiTop != 0 && m_ntxStack[m_uiTop].uiPos == 0)
                    {
                        PopPage();
                    }
                    return __XNextKey(true, NtxSkipDirection.Backward);
                }
                --m_ntxStack[m_uiTop].uiPos;
                src.Fill(m_ntxStack[m_uiTop].uiPos, pPage);
                if (m_lKnownRec != src.Recno)
                    __SaveRecordState(src);
                return src.Recno;
            }

            #endregion
            #region Utils
            /// <summary>
            /// Returns the 1-based position of lRecno in index order, found by a full tree scan, or
            /// 0 when the record has no entry.
            /// </summary>
            private int __LogicalRec(int lRecno)
            {
                int lPos = 0;
                NtxScanInfo oScanInfo;

                this.m_Area.GoCold();
                oScanInfo = new NtxScanInfo();
                oScanInfo.lRecno = lRecno;
                __PageScan(this.m_lRoot, oScanInfo);
                if (oScanInfo.fFound)
                    lPos = oScanInfo.lPos;

                return lPos;
            }
            /// <summary>
            /// One backward counting jump, used for positions. On a leaf it adds the keys left of
            /// the position. At position 0 it pops up and counts the ancestor separator. A left
            /// subtree is entered at its last leaf, and all of that leaf's keys are added. It
            /// returns false once the path is empty, so starting lplPos at 1 and looping gives the
            /// 1-based position.
            /// </summary>
            private bool __ItemPos(ref uint lplPos, bool fNodePage)
            {
                if (m_uiTop == 0)
                    return false;
                NtxPage pPage;
                pPage = m_PageList.Read(m_ntxStack[m_uiTop].lPage);
                NtxNode src = pPage.GetNode(m_ntxStack[m_uiTop].uiPos);
                if (fNodePage)
                {
                    --m_ntxStack[m_uiTop].uiPos;
                    ++lplPos;
                    return true;
                }
                if (src.PageNo != 0)
                {
                    __Locate(null, 0, NtxSearchMode.Bottom, src.PageNo);
                    lplPos += (uint)(m_ntxStack[m_uiTop].uiPos + 1);
                    m_ntxStack[m_uiTop].uiPos = 0;
                    return true;
                }
                if (m_ntxStack[m_uiTop].uiPos == 0)
                {
                    while (m_uiTop != 0 && m_ntxStack[m_uiTop].uiPos == 0)
                    {
                        PopPage();
                    }
                    return __ItemPos(ref lplPos, true);
                }
                lplPos += (uint)m_ntxStack[m_uiTop].uiPos;
                m_ntxStack[m_uiTop].uiPos = 0;
                return true;
            }
            /// <summary>
            /// One record for the bulk sort: a private copy of the key bytes (the caller reuses its
            /// buffer) and the record number.
            /// </summary>
            internal class NTXSortRecord
            {
                byte[] m_data;
                uint m_uiRecno;
                internal NTXSortRecord(byte[] data, uint uiRecno)
                {
                    this.m_data = (byte[])(data.Clone());
                    m_uiRecno = uiRecno;
                }
                internal byte[] Data
                {
                    get
                    {
                        return this.m_data;
                    }
                }

                internal uint Recno
                {
                    get
                    {
                        return m_uiRecno;
                    }
                }
            }
            /// <summary>
            /// Orders sort records by key, reversed under SF_DESCEND, and breaks ties by record
            /// number so equal keys stay in table order.
            /// </summary>
            internal class NTXSortCompare : System.Collections.IComparer
            {
                DBSORTINFO m_dbsi;
                DBF m_area;
                internal NTXSortCompare(DBF area, DBSORTINFO dbsi)
                {
                    m_area = area;
                    m_dbsi = dbsi;
                }
                #region IComparer Members

                /// <summary>
                /// The same record compares equal. SF_STRNUM keys use the raw byte difference,
                /// others the runtime collation.
                /// </summary>
                public int Compare(object x, object y)
                {
                    int lRes, iLen, iFlags, i;
                    NTXSortRecord lprRecord1 = (NTXSortRecord)x;
                    NTXSortRecord lprRecord2 = (NTXSortRecord)y;
                    if (lprRecord1.Recno == lprRecord2.Recno)
                        return 0;
                    byte[] lpPageKey1 = lprRecord1.Data;
                    byte[] lpPageKey2 = lprRecord2.Data;

                    lRes = 0;
                    i = 0;
                    iLen = m_dbsi.lpdbsItem[i].iLen;
                    iFlags = m_dbsi.lpdbsItem[i].iFlags;

                    if ((iFlags & SF_STRNUM) != 0)
                    {
                        for (i = 0; i < iLen; i++)
                        {
                            lRes = (lpPageKey1[i] - lpPageKey2[i]);
                            if (lRes != 0)
                                break;
                        }
                    }
                    else
                        lRes = Sytarix.Runtime.State.StringCompare(lpPageKey1, lpPageKey2, (uint)iLen);

                    if ((iFlags & SF_DESCEND) != 0)
                        lRes *= -1;
                    if (lRes == 0)
                        lRes = (int)(lprRecord1.Recno - lprRecord2.Recno);
                    return lRes;
                }


                #endregion
            }
            /// <summary>
            /// State for __PageScan: running key count, target record, found flag, and a scan stack
            /// separate from the order's own.
            /// </summary>
            internal class NtxScanInfo
            {
                internal int lPos;

                internal int lRecno;
                internal bool fFound;

                internal NtxStack[] ntxStack;
                internal uint uiTop;

                internal NtxScanInfo()
                {
                    this.lPos = 0;
                    lRecno = 0;
                    fFound = false;
                    uiTop = 0;
                    ntxStack = new NtxStack[NTX_S_COUNT];
                }
            }
            /// <summary>
            /// One level of the path: page file offset, position within the page and key count.
            /// Clear empties the slot when it is popped.
            /// </summary>
            internal class NtxStack
            {
                public long lPage;
                public int uiPos;
                public int uiCount;

                public void Clear()
                {
                    this.lPage = 0;
                    this.uiCount = 0;
                    this.uiPos = 0;
                }
            }
            internal enum NtxSkipDirection
            { Backward = -1, Forward = 1 }
            #region utils
            /// <summary>
            /// Depth-first, in-order scan of the subtree at lPage, counting keys until it meets
            /// lpScanInfo.lRecno. After a page's keys its last child, in slot NodeCount, is
            /// scanned.
            /// </summary>
            private void __PageScan(long lPage, NtxScanInfo lpScanInfo)
            {
                NtxNode lpItem;
                NtxPage pPage;

                pPage = m_PageList.Read(lPage);
                if (pPage == null)
                    return;
                /* Makes the page as a current; push into uppest */
                ++(lpScanInfo.uiTop);
                lpScanInfo.ntxStack[lpScanInfo.uiTop].lPage = lPage;
                int iSize = pPage.NodeCount;
                lpScanInfo.ntxStack[lpScanInfo.uiTop].uiCount = iSize;

                lpItem = pPage.GetNode(0);
                int i;
                for (i = 0; i < iSize; i++)
                {
                    lpScanInfo.ntxStack[lpScanInfo.uiTop].uiPos = i;
                    lpItem.Fill(i, pPage);
                    if (!lpScanInfo.fFound)
                    {
                        if (lpItem.PageNo != 0)
                            __PageScan(lpItem.PageNo, lpScanInfo);
                        if (lpScanInfo.fFound)
                            break;
                        ++(lpScanInfo.lPos);
                    }
                    if (lpItem.Recno == lpScanInfo.lRecno)
                    {
                        lpScanInfo.fFound = true;
                        break;
                    }
                }
                if (!lpScanInfo.fFound)
                {
                    lpItem.Fill(pPage.NodeCount, pPage);
                    if (lpItem.PageNo != 0)
                        __PageScan(lpItem.PageNo, lpScanInfo);
                }
                if (!lpScanInfo.fFound)
                    --(lpScanInfo.uiTop);
            }

            #endregion
            #endregion

            /// <summary>
            /// Compares a value with the known key of lRecno and sets lpf when they differ. A
            /// string compares only its own length, so a shorter value acts as a prefix.
            /// </summary>
            private bool __Equal(int lRecno, object lpval, ref bool lpf)
            {
                int l;
                System.Diagnostics.Trace.Assert(m_lKnownRec == lRecno, "Attempting to know the record");
                bool f = __ValToStr(lpval, m_uiKeySize, m_uiKeyDec, m_abNewKey, m_fAnsi, ref m_uiNewKeyLen);

                if (f)
                {
                    if (lpval.GetType() == typeof(string))
                    {
                        l = ((string)lpval).Length;
                        m_uiNewKeyLen = l;
                    }
                    else
                        l = m_uiKeySize;

                    lpf = !(TCMP(m_abNewKey, m_abKnownKey, l) == 0);
                }
                else
                    return m_Area.__IError(GenCodes.EG_DATATYPE, SubCodes.ERDD_INVALIDKEY, m_strFileName);
                return f;
            }

            /// <summary>
            /// Converts an object value and runs a soft seek; used by the scope seeks.
            /// </summary>
            private bool __Seek(DBSEEKINFO dbsi, object lpval)
            {
                Byte[] abNewKey = new Byte[MAX_KEY_LEN+1];
                __ValToStr(lpval, m_uiKeySize, m_uiKeyDec, abNewKey, m_fAnsi);

                dbsi.fSoft = true;
                return __Seek(dbsi, abNewKey);
            }
            /// <summary>
            /// Searches from the root with an empty stack. A length of 0, or one above the key
            /// width, means the whole key.
            /// </summary>
            private uint __LocateKey(Byte[] abKey, int uiLen, NtxSearchMode uiMode)
            {
                m_uiTop = 0;
                if (uiLen > m_uiKeySize)
                    uiLen = m_uiKeySize;
                else if (uiLen == 0)
                    uiLen = m_uiKeySize;
                return this.__Locate(abKey, uiLen, uiMode, m_lRoot);
            }

            /// <summary>
            /// Descends from lPage to a leaf, pushing one stack slot per page, and returns the
            /// matching record number or 0. Left finds the first key &gt;= abKey (&lt;= for
            /// descending) and Right the slot after all equal keys. Top and Bottom find the ends,
            /// and LeftFound also returns the next larger key. An unreadable page, a bad count or a
            /// full stack clears the path and returns 0.
            /// </summary>
            private uint __Locate(byte[] abKey, int uiLen, NtxSearchMode uiMode, long lPage)
            {
                int l;
                int lMiddle = 0;
                NtxNode src;
                NtxPage pPage;

                pPage = m_PageList.Read(lPage);
                if (pPage == null)
                {
                    m_uiTop = 0;
                    return 0;
                }
                l = pPage.NodeCount;
                // Guards against corrupt pages and loops: at most m_uiMaxEntry keys per page and
                // 19 levels of stack.
                if (l < 0 || l > m_uiMaxEntry || m_uiTop + 1 >= NTX_S_COUNT)
                {
                    m_uiTop = 0;
                    return 0;
                }
                src = pPage.GetNode(0);
                switch (uiMode)
                {
                    // E.g. ascending keys A, B, B, C searched for B: Right ends at 3, after both
                    // B's, and Left at 1.
                    case NtxSearchMode.Right:
                        if (m_fDescending)
                        {
                            int iStartPos = 0;
                            int iEndPos = l;
                            while (iStartPos < iEndPos)
                            {
                                lMiddle = (iStartPos + iEndPos) / 2;
                                src.Fill(lMiddle, pPage);
                                if (TCMP(src.KeyBytes, abKey, uiLen) >= 0)
                                {
                                    iStartPos = lMiddle + 1;
                                }
                                else
                                {
                                    iEndPos = lMiddle;
                                }
                            }
                            lMiddle = iStartPos;
                        }
                        else
                        {
                            int iStartPos = 0;
                            int iEndPos = l;
                            while (iStartPos < iEndPos)
                            {
                                lMiddle = (iStartPos + iEndPos) / 2;
                                src.Fill(lMiddle, pPage);
                                if (TCMP(src.KeyBytes, abKey, uiLen) <= 0)
                                {
                                    iStartPos = lMiddle + 1;
                                }
                                else
                                {
                                    iEndPos = lMiddle;
                                }
                            }
                            lMiddle = iStartPos;
                        }
                        break;
                    case NtxSearchMode.Left:
                    case NtxSearchMode.LeftFound:
                        {
                            int iStartPos = 0;
                            int iEndPos = l;
                            while (iStartPos < iEndPos)
                            {
                                lMiddle = (iStartPos + iEndPos) / 2;
                                src.Fill(lMiddle, pPage);
                                if (m_fDescending)
                                {
                                    if (TCMP(src.KeyBytes, abKey, uiLen) > 0)
                                    {
                                        iStartPos = lMiddle + 1;
                                    }
                                    else
                                    {
                                        iEndPos = lMiddle;
                                    }
                                }
                                else
                                {
                                    if (TCMP(src.KeyBytes, abKey, uiLen) < 0)
                                    {
                                        iStartPos = lMiddle + 1;
                                    }
                                    else
                                    {
                                        iEndPos = lMiddle;
                                    }
                                }
                            }
                            lMiddle = iStartPos;
                            src.Fill(lMiddle, pPage);
                            // An exact hit in an inner page switches Left to LeftFound. If the
                            // left subtree holds no equal key, the search then comes back up and
                            // returns this one.
                            if (uiMode == NtxSearchMode.Left && TCMP(src.KeyBytes, abKey, uiLen) == 0)
                            {
                                uiMode = NtxSearchMode.LeftFound;
                            }
                        }
                        break;
                    case NtxSearchMode.Bottom:
                        // Slot NodeCount holds only the last child pointer, so on a leaf the last
                        // key is the slot before it.
                        lMiddle = l;
                        src.Fill(lMiddle, pPage);
                        if (src.PageNo == 0 && lMiddle > 0)
                        {
                            lMiddle -= 1;
                            src.Fill(lMiddle, pPage);
                        }
                        break;
                    case NtxSearchMode.Top:
                        lMiddle = 0;
                        src.Fill(lMiddle, pPage);
                        break;
                }
                ++m_uiTop;
                m_ntxStack[m_uiTop].uiPos = lMiddle;
                m_ntxStack[m_uiTop].lPage = lPage;
                m_ntxStack[m_uiTop].uiCount = l;
                src.Fill(lMiddle, pPage);

                // An inner slot keeps descending into its child page.
                if (src.PageNo != 0)
                    return __Locate(abKey, uiLen, uiMode, src.PageNo);
                if (lMiddle < l)
                {
                    switch (uiMode)
                    {
                        case NtxSearchMode.LeftFound:
                        case NtxSearchMode.Bottom:
                        case NtxSearchMode.Top:
                            if (m_lKnownRec != src.Recno)
                                __SaveRecordState(src);
                            return src.Recno;
                        case NtxSearchMode.Left:
                            if (TCMP(src.KeyBytes, abKey, uiLen) == 0)
                            {
                                if (m_lKnownRec != src.Recno)
                                    __SaveRecordState(src);
                                return src.Recno;
                            }
                            return 0;
                        case NtxSearchMode.Right:
                            return 0;
                    }
                }
                // LeftFound ran off the end of a leaf: the path pops to the first ancestor not at
                // its end, whose key is the next larger key.
                if (uiMode == NtxSearchMode.LeftFound)
                {
                    while (m_uiTop != 0 && m_ntxStack[m_uiTop].uiPos == m_ntxStack[m_uiTop].uiCount)
                        PopPage();
                    if (m_uiTop != 0)
                    {
                        pPage = m_PageList.Read(m_ntxStack[m_uiTop].lPage);
                        if (pPage == null)
                        {
                            ClearStack();
                            return 0;
                        }
                        src.Fill(m_ntxStack[m_uiTop].uiPos, pPage);
                        if (m_lKnownRec != src.Recno)
                            __SaveRecordState(src);
                        return src.Recno;
                    }
                }
                return 0;
            }


            /// <summary>
            /// Clears and drops the top stack slot; the top never goes below 0.
            /// </summary>
            private void PopPage()
            {
                if (m_uiTop > 0)
                {
                    m_ntxStack[m_uiTop].Clear();
                    --m_uiTop;
                }

            }
            private void ClearStack()
            {
                foreach (NtxStack stack in m_ntxStack)
                    stack.Clear();
                m_uiTop = 0;
            }
            /// <summary>
            /// Takes the head of the free chain, whose node 0 PageNo links to the next free page,
            /// or appends a zeroed page at the end of the file. Either page is marked dirty.
            /// </summary>
            private NtxPage AllocPage()
            {
                long lPageNo;
                NtxPage pPage;
                if (m_lNextPage > 0)
                {
                    lPageNo = m_lNextPage;
                    pPage = m_PageList.Update(lPageNo);
                    m_lNextPage = pPage.GetNode(0).PageNo;
                }
                else
                {
                    lPageNo = m_lFileSize;
                    m_lFileSize += NTXHEADER_SIZE;
                    pPage = m_PageList.Append(lPageNo);
                }
                return pPage;
            }
            /// <summary>
            /// Shared read access: a reader slot under HP locking, otherwise the exclusive lock
            /// byte. An exclusively opened file needs no lock. A failure posts ERDD_READLOCK.
            /// </summary>
            private bool __LockForRead()
            {
                bool f = true;
                if (m_fShared)	/* check if the file hasn't been opened shared exclusively */
                {
                    if (m_fHPLocking)
                        f = __ReadLock();
                    else
                        f = __WriteLock();

                    if (!f)
                    {
                        m_Area.PostError(GenCodes.EG_LOCK, SubCodes.ERDD_READLOCK, m_strFileName);
                        return false;
                    }

                }
                return f;
            }
            private bool __UnLockForRead()
            {
                bool f = true;
                if (m_fShared)	/* check if the file hasn't been opened shared exclusively */
                {
                    if (m_fHPLocking)
                        f = __ReadUnLock();
                    else
                        f = __WriteUnLock();

                }
                return f;

            }
            /// <summary>
            /// Nested read lock: only the first level locks the file, and __LockStuff then reloads
            /// the header and drops cached pages if another process changed the index. It must not
            /// run while a write lock is held.
            /// </summary>
            private bool __ReadLock()
            {
                bool f = true;
                System.Diagnostics.Trace.Assert(m_uiWriteLocks == 0, "Attempting read lock while holding write lock");
                if (m_uiReadLocks != 0)
                    ++m_uiReadLocks;
                else
                {
                    do
                    {
                        f = true;
                        if (m_fHPLocking)
                        {
                            if (!ReadLock())
                                f = __LockError(SubCodes.ERDD_READLOCK, true);
                            else
                                ++m_uiReadLocks;
                        }
                        else if (!ExclLock())
                            f = __LockError(SubCodes.ERDD_READLOCK, true);
                        else
                            ++m_uiReadLocks;
                    }
                    while (!f);

                    __LockStuff();
                }
                return f;
            }
            /// <summary>
            /// Releases one nesting level. The file lock is dropped when the count reaches 0, and
            /// by then no unwritten changes may remain.
            /// </summary>
            private bool __ReadUnLock()
            {
                bool f = true;

                System.Diagnostics.Trace.Assert((m_uiReadLocks > 0), "Attempting read unlock with no pending locks");
                if (m_uiReadLocks != 0)
                {
                    --m_uiReadLocks;
                    if (m_uiReadLocks == 0)
                    {
                        System.Diagnostics.Trace.Assert(!m_fHot, "ntx unlock hot");

                        if (m_fHPLocking)
                        {
                            if (!ReadUNLOCK())
                                f = __LockError(SubCodes.ERDD_READ_UNLOCK, false);
                        }
                        else if (!ExclUnlock())
                            f = __LockError(SubCodes.ERDD_READ_UNLOCK, false);
                    }
                }
                return f;
            }
            /// <summary>
            /// Nested write lock with the same header refresh as __ReadLock. It must not run while
            /// read locks are held, which is why __KeyUpdate releases them first.
            /// </summary>
            private bool __WriteLock()
            {
                bool f = true;

                System.Diagnostics.Trace.Assert(m_uiReadLocks == 0, "Attempting write lock while holding read lock");
                if (m_uiWriteLocks != 0)
                    ++m_uiWriteLocks;
                else
                {
                    do
                    {
                        f = true;
                        if (m_fHPLocking)
                        {
                            if (!WriteLock())
                                f = __LockError(SubCodes.ERDD_WRITELOCK, true);
                            else
                                ++m_uiWriteLocks;
                        }
                        else if (!ExclLock())
                            f = __LockError(SubCodes.ERDD_WRITELOCK, true);
                        else
                            ++m_uiWriteLocks;
                    }
                    while (!f);

                    __LockStuff();
                }
                return f;
            }
            private bool __WriteUnLock()
            {
                bool f = true;

                System.Diagnostics.Trace.Assert((m_uiWriteLocks > 0), "Attempting write unlock with no pending locks");
                if (m_uiWriteLocks != 0)
                {
                    --m_uiWriteLocks;
                    if (m_uiWriteLocks == 0)
                    {
                        System.Diagnostics.Trace.Assert(!m_fHot, "NTX unlock hot");

                        if (m_fHPLocking)
                        {
                            if (!WriteUNLOCK())
                                f = __LockError(SubCodes.ERDD_WRITE_UNLOCK, false);
                        }
                        else if (!ExclUnlock())
                            f = __LockError(SubCodes.ERDD_WRITE_UNLOCK, false);
                    }
                }
                return f;
            }
            /// <summary>
            /// Runs after a lock is taken. If the header version changed, or could not be read,
            /// cached pages are written out and discarded, the file size is read again and the path
            /// cleared. The next access then reads pages from disk.
            /// </summary>
            private void __LockStuff()
            {
                bool f = __GetHeader();
                if (f)
                {
                    m_PageList.Flush(false);
                    m_lFileSize = (uint)(m_FileStream.Seek(0, System.IO.SeekOrigin.End));
                    ClearStack();
                }
            }
            private bool __LockError(SubCodes uiSub, bool fRetry)
            {
                return false;
            }
            /// <summary>
            /// Tries the lock once, then up to uiRetries more times with a 1 ms sleep between
            /// attempts.
            /// </summary>
            static bool LockBytes(System.IO.FileStream fs, int liOffSet, uint liBytes, uint uiRetries)
            {
                Boolean fRet = false;
                uint l = 0;
                fRet = LockBytes(fs, liOffSet, liBytes);
                while (!fRet && l++ < uiRetries)
                {
                    fRet = LockBytes(fs, liOffSet, liBytes);
                    System.Threading.Thread.Sleep(1);
                }
                return fRet;
            }

            /// <summary>
            /// Locks liBytes bytes at liOffSet cast to uint, so negative offsets from the ~
            /// complements map near the top of the 32-bit range; e.g. -2052 becomes 4294965244. A
            /// failure is recorded in RT_LastError and RT_NetErr and returns false.
            /// </summary>
            static bool LockBytes(System.IO.FileStream fs, int liOffSet, uint liBytes)
            {
                bool fRet;
                try
                {
                    uint ui = (uint)liOffSet;
                    fs.Lock(ui, liBytes);
                    fRet = true;
                }
                catch (System.Exception oException)
                {
                    RT_LastError = oException;
                    RT_NetErr = true;
                    System.Diagnostics.Trace.WriteLine( "Lock Error:"+ oException.Message);
                    fRet = false;
                }
                return fRet;
            }

            /// <summary>
            /// Mirror of LockBytes for unlocking, with the same offset cast.
            /// </summary>
            static bool UnLockBytes(System.IO.FileStream fs, int liOffSet, uint liBytes)
            {
                bool fRet;
                try
                {
                    uint ui = (uint)liOffSet;
                    fs.Unlock(ui, liBytes);
                    fRet = true;
                }
                catch (System.Exception oException)
                {
                    RT_NetErr = true;
                    RT_LastError = oException;
                    System.Diagnostics.Trace.WriteLine("UnLock Error:" + oException.Message);
                    fRet = false;
                }
                return fRet;
            }

            /// <summary>
            /// Returns the shared failure counter for LOCK_FAIL and the overall counter otherwise.
            /// </summary>
            internal static uint GetHPLockTries( uint uiTry)
            {
                uint uiTries;
                if( uiTry == LOCK_FAIL)
                     uiTries = m_dwFailTries;
                else    
                    uiTries = m_dwAllTries;
                return uiTries;
            }

            /// <summary>
            /// Complemented offset of a reader's slot (LOCK_PLOT) or of the gate byte.
            /// </summary>
            static long IndLockOffSet(NtxLockInfo lpLockInfo, uint uiInfo)
            {
                long lOffset;
                if (uiInfo == LOCK_PLOT)
                    lOffset = ~(PARKING_LOT(lpLockInfo.liTag) + lpLockInfo.liSpace);
                else
                    lOffset = ~LOT_GATE(lpLockInfo.liTag);
                return lOffset;
            }

            /// <summary>
            /// Takes the tag's gate byte, trying up to uiRetries times; readers and writers pass
            /// the gate before touching the slots.
            /// </summary>
            static bool __LockGate(NtxLockInfo lpLockInfo)
            {
                uint i = 0;
                Boolean f = false;
                int ni = ~LOT_GATE(lpLockInfo.liTag);
                while (i++ < lpLockInfo.uiRetries && !f)
                    f = LockBytes(lpLockInfo.hfTag, ni, GATE_SIZE);
                return f;
            }
            /// <summary>
            /// Seed built from the hour, minute, second and millisecond fields of a DateTime made
            /// from Environment.TickCount masked to a non-negative value.
            /// </summary>
            static int __GetValue()
            {
                DateTime t = new System.DateTime(System.Environment.TickCount & int.MaxValue);
                int l = (((t.Hour * 60) + t.Minute) * 60 + t.Second) * 100 + t.Millisecond;
                return l;
            }
            /// <summary>
            /// Claims a reader slot for HP locking. Up to 50 tries pick slots by (seed * 1221 + 1)
            /// mod 1025 and lock byte ~(slot + 1), e.g. seed 1000 gives slot 226 and byte ~227. A
            /// result of 0 counts as no slot. A failed lock that DOSERR_SHARING does not accept
            /// ends with false. On success the shared retry counters are zeroed.
            /// </summary>
            bool LockInit()
            {
                int i = 0;
                m_lockInfo.liSpace = 0;
                int iSeed = __GetValue();

                uint ulGT;

                while (i++ < RANDOM_TRIES && m_lockInfo.liSpace == 0)
                {
                    if (iSeed <= 0)
                        iSeed = 1;

                    iSeed = ((iSeed * 1221 + 1) % LOT_SIZE);

                    m_lockInfo.liSpace = iSeed;
                    if (!LockBytes(m_lockInfo.hfTag, ~(m_lockInfo.liSpace + 1), 1))
                    {
                        ulGT = GETTXERROR();
                        if (DOSERR_SHARING(ulGT))
                            m_lockInfo.liSpace = 0;
                        else
                            return false;
                    }
                }

                i = iSeed;
                while (m_lockInfo.liSpace == 0 && i < LOT_SIZE)
                {
                    if (LockBytes(m_lockInfo.hfTag, ~(1 + i), 1))
                        m_lockInfo.liSpace = i;
                    else
                    {
                        ulGT = GETTXERROR();
                        if (!DOSERR_SHARING(ulGT))
                            return false;
                    }
                }
                i = iSeed;
                while (m_lockInfo.liSpace == 0 && i < LOT_SIZE)
                {
                    if (LockBytes(m_lockInfo.hfTag, ~(1 + i), 1))
                        m_lockInfo.liSpace = i;
                    else
                    {
                        ulGT = GETTXERROR();
                        if (!DOSERR_SHARING(ulGT))
                            return false;
                    }
                }
                m_dwAllTries = 0;
                m_dwFailTries = 0;
                return true;
            }
            /// <summary>
            /// Releases the slot byte LockInit claimed.
            /// </summary>
            bool LockExit()
            {
                Boolean f = UnLockBytes(m_lockInfo.hfTag, ~(m_lockInfo.liSpace + 1), 1);
                return f;
            }

            /// <summary>
            /// Shared read under HP locking: pass the gate, lock this process's byte in the parking
            /// lot, then release the gate. If the slot byte cannot be locked, the gate is released
            /// and the slot is given up and claimed again before returning false.
            /// </summary>
            bool ReadLock()
            {
                bool f = false;
                if (__LockGate(m_lockInfo))
                {
                    int i = ~(PARKING_LOT(m_lockInfo.liTag) + m_lockInfo.liSpace);

                    if (!LockBytes(m_lockInfo.hfTag, i, 1))
                    {
                        System.Diagnostics.Trace.WriteLine("Read LOCK Failed");

                        UnLockBytes(m_lockInfo.hfTag, ~LOT_GATE(m_lockInfo.liTag), 1);
                        LockExit();
                        LockInit();
                    }
                    else
                    {
                        UnLockBytes(m_lockInfo.hfTag, ~LOT_GATE(m_lockInfo.liTag), 1);
                        f = true;
                    }

                }
                return f;
            }

            bool ReadUNLOCK()
            {
                int i = ~(PARKING_LOT(m_lockInfo.liTag) + m_lockInfo.liSpace);
                Boolean f = UnLockBytes(m_lockInfo.hfTag, i, 1);
                return f;
            }

            /// <summary>
            /// Shared write under HP locking: after passing the gate, it locks LOT_SIZE bytes from
            /// ~(PARKING_LOT + LOT_SIZE). For tag 1 that is offsets -3078 to -2054 before the cast,
            /// covering every reader byte ~(2052 + s) for s from 1 to 1025. It therefore succeeds
            /// only while no reader holds a slot. On failure the gate is released.
            /// </summary>
            bool WriteLock()
            {
                uint ul;
                Boolean f;
                int ni = 0;

                ul = 990;
                f = false;
                if (__LockGate(m_lockInfo))
                {
                    while (ul++ < m_lockInfo.uiRetries && !f)
                    {
                        ni = ~(PARKING_LOT(m_lockInfo.liTag) + LOT_SIZE);

                        f = LockBytes(m_lockInfo.hfTag, ni, LOT_SIZE);
                    }
                    if (!f)
                    {
                        System.Diagnostics.Trace.WriteLine("Problem to lock at " + ni.ToString());
                        System.Diagnostics.Trace.WriteLine("through ", (ni + LOT_SIZE).ToString());

                        UnLockBytes(m_lockInfo.hfTag, ~LOT_GATE(m_lockInfo.liTag), 1);
                    }
                }
                return f;
            }

            /// <summary>
            /// Unlocks the same span of LOT_SIZE bytes that WriteLock took.
            /// </summary>
            bool WriteUNLOCK()
            {
                int i = ~(PARKING_LOT(m_lockInfo.liTag) + LOT_SIZE);
                Boolean f = UnLockBytes(m_lockInfo.hfTag, i, LOT_SIZE);
                return f;
            }

            /// <summary>
            /// Non-HP scheme: one byte at lLockOffset (NETBASE or -1), tried up to uiRetries extra
            /// times; readers and writers both take this same byte.
            /// </summary>
            bool ExclLock()
            {
                // original code retry locking on eaccess only, so....
                bool f = LockBytes(m_lockInfo.hfTag, m_lockInfo.lLockOffset, 1, m_lockInfo.uiRetries);
                return f;
            }

            bool ExclUnlock()
            {
                bool f = UnLockBytes(m_lockInfo.hfTag, m_lockInfo.lLockOffset, 1);
                return f;
            }
            #endregion
            #endregion
        }
        /// <summary>
        /// In-memory copy of the 1024-byte index header, with accessors for fixed offsets in the
        /// host byte order of BitConverter. The key, FOR and name strings are kept separately and
        /// copied into the bytes on Write.
        /// </summary>
        internal class NtxHeader
        {
            /// <summary>
            /// 16-bit sign, version, entry and key sizes, decimals, max entries and half page;
            /// 32-bit root and free-page head; 256-byte key and FOR expressions; flag bytes for
            /// unique and descending; 12-byte order name.
            /// </summary>
            enum HdrOffsets
            {   // Byte offset in NTX header
                NTXHEADER_SIGN = 0,
                NTXHEADER_VERS = 2,
                NTXHEADER_ROOT = 4,
                NTXHEADER_NEXTPAGE = 8,
                NTXHEADER_ENTRYSIZE = 12,
                NTXHEADER_KEYSIZE = 14,
                NTXHEADER_KEYDEC = 16,
                NTXHEADER_MAXENTRY = 18,
                NTXHEADER_HALFPAGE = 20,
                NTXHEADER_KEYEXPR = 22,
                NTXHEADER_UNIQUE = 278,
                NTXHEADER_DESC = 280,
                NTXHEADER_FOREXPR = 282,
                NTXHEADER_ORDNAME = 538,
            }
            byte[] m_hdrbytes;
            string m_KeyExpr;
            string m_ForExpr;
            string m_OrdName;
            /// <summary>
            /// True until the first Read, which loads the whole header; later reads refresh only
            /// the first 12 bytes.
            /// </summary>
            Boolean m_FirstRead;
            internal NtxHeader()
            {
                m_hdrbytes = new byte[NTXHEADER_SIZE];
                m_FirstRead = true;
            }

            ushort Short(int offSet)
            {
                return BitConverter.ToUInt16(m_hdrbytes, offSet);
            }
            void Short(int offSet, ushort value)
            {
                System.Array.Copy(BitConverter.GetBytes(value), 0, m_hdrbytes, offSet, 2);
            }
            uint Long(int offSet)
            {
                return BitConverter.ToUInt32(m_hdrbytes, offSet);
            }
            void Long(int offSet, uint value)
            {
                System.Array.Copy(BitConverter.GetBytes(value), 0, m_hdrbytes, offSet, 4);
            }

            internal ushort Sign
            {
                get { return Short((int)HdrOffsets.NTXHEADER_SIGN); }
                set { Short((int)HdrOffsets.NTXHEADER_SIGN, value); }
            }
            internal ushort Version
            {
                get { return Short((int)HdrOffsets.NTXHEADER_VERS); }
                set { Short((int)HdrOffsets.NTXHEADER_VERS, value); }
            }
            internal uint Root
            {
                get { return Long((int)HdrOffsets.NTXHEADER_ROOT); }
                set { Long((int)HdrOffsets.NTXHEADER_ROOT, value); }
            }

            internal uint NextPage
            {
                get { return Long((int)HdrOffsets.NTXHEADER_NEXTPAGE); }
                set { Long((int)HdrOffsets.NTXHEADER_NEXTPAGE, value); }
            }
            internal ushort EntrySize
            {
                get { return Short((int)HdrOffsets.NTXHEADER_ENTRYSIZE); }
                set { Short((int)HdrOffsets.NTXHEADER_ENTRYSIZE, value); }
            }
            internal ushort KeySize
            {
                get { return Short((int)HdrOffsets.NTXHEADER_KEYSIZE); }
                set { Short((int)HdrOffsets.NTXHEADER_KEYSIZE, value); }
            }
            internal ushort KeyDec
            {
                get { return Short((int)HdrOffsets.NTXHEADER_KEYDEC); }
                set { Short((int)HdrOffsets.NTXHEADER_KEYDEC, value); }
            }
            internal ushort MaxEntry
            {
                get { return Short((int)HdrOffsets.NTXHEADER_MAXENTRY); }
                set { Short((int)HdrOffsets.NTXHEADER_MAXENTRY, value); }
            }
            internal ushort HalfPage
            {
                get { return Short((int)HdrOffsets.NTXHEADER_HALFPAGE); }
                set { Short((int)HdrOffsets.NTXHEADER_HALFPAGE, value); }
            }
            internal string KeyExpr
            {
                get { return this.m_KeyExpr; }
                set { this.m_KeyExpr = value; }
            }
            internal Boolean Unique
            {
                get { return (0 != m_hdrbytes[(int)HdrOffsets.NTXHEADER_UNIQUE]); }
                // Writes a 16-bit 0 or 1, but the getter reads back only the single byte at that
                // offset.
                set { Short((int)HdrOffsets.NTXHEADER_UNIQUE, (value ? (ushort)1 : (ushort)0)); }
            }
            internal Boolean Descend
            {
                get { return (0 != m_hdrbytes[(int)HdrOffsets.NTXHEADER_DESC]); }
                set { Short((int)HdrOffsets.NTXHEADER_DESC, (value ? (ushort)1 : (ushort)0)); }
            }
            internal string ForExpr
            {
                get { return this.m_ForExpr; }
                set { this.m_ForExpr = value; }
            }
            internal string OrdName
            {
                get { return this.m_OrdName; }
                set { this.m_OrdName = value; }
            }

            /// <summary>
            /// Copies the strings in as ASCII, key and FOR up to 256 bytes and the name up to 12,
            /// after putting a 0 at the start of each field. It then writes all 1024 bytes at
            /// offset 0 when the stream is writable. An IOException returns false.
            /// </summary>
            internal bool Write(System.IO.FileStream pStream)
            {
                bool f;
                try
                {
                    System.DateTime dt = System.DateTime.Now;

                    ASCIIEncoding oEncoding = new ASCIIEncoding();
                    int iLen = m_KeyExpr.Length;
                    if (iLen > MAX_KEY_LEN) iLen = MAX_KEY_LEN;
                    this.m_hdrbytes[(int)HdrOffsets.NTXHEADER_KEYEXPR] = 0;
                    this.m_hdrbytes[(int)HdrOffsets.NTXHEADER_FOREXPR] = 0;
                    this.m_hdrbytes[(int)HdrOffsets.NTXHEADER_ORDNAME] = 0;


                    System.Array.Copy(oEncoding.GetBytes(this.m_KeyExpr), 0, m_hdrbytes, (int)HdrOffsets.NTXHEADER_KEYEXPR, iLen);
                    if (this.m_ForExpr != null)
                    {
                        iLen = m_ForExpr.Length;
                        if (iLen > MAX_KEY_LEN) iLen = MAX_KEY_LEN;
                        System.Array.Copy(oEncoding.GetBytes(this.m_ForExpr), 0, m_hdrbytes, (int)HdrOffsets.NTXHEADER_FOREXPR, iLen);
                    }
                    if (this.m_OrdName != null)
                    {
                        iLen = m_OrdName.Length;
                        if (iLen > MAX_ORDNAME_LEN) iLen = MAX_ORDNAME_LEN;
                        System.Array.Copy(oEncoding.GetBytes(this.m_OrdName), 0, m_hdrbytes, (int)HdrOffsets.NTXHEADER_ORDNAME, iLen);
                    }
                    if (pStream != null && pStream.CanWrite)
                    {
                        pStream.Seek(0, System.IO.SeekOrigin.Begin);
                        pStream.Write(m_hdrbytes, 0, NTXHEADER_SIZE);
                    }
                    f = true;
                }
                catch (System.IO.IOException)
                {
                    f = false;
                }
                return f;
            }
            /// <summary>
            /// The first read loads 1024 bytes and the three strings, trimming trailing NUL
            /// characters. Later reads load only the 12-byte refresh area, so strings and geometry
            /// keep their first values. Returns true only when the full requested byte count was
            /// read.
            /// </summary>
            internal bool Read(System.IO.FileStream pStream)
            {
                bool f = false;
                if (m_FirstRead)
                {
                    pStream.Seek(0, System.IO.SeekOrigin.Begin);
                    if (pStream.Read(m_hdrbytes, 0, NTXHEADER_SIZE) == NTXHEADER_SIZE)
                    {
                        f = true;
                    }
                    ASCIIEncoding oEncoding = new ASCIIEncoding();
                    this.m_KeyExpr = oEncoding.GetString(m_hdrbytes, (int)HdrOffsets.NTXHEADER_KEYEXPR, MAX_KEY_LEN);
                    this.m_ForExpr = oEncoding.GetString(m_hdrbytes, (int)HdrOffsets.NTXHEADER_FOREXPR, MAX_KEY_LEN);
                    // The name field is read as 12 bytes, the same as MAX_ORDNAME_LEN.
                    this.m_OrdName = oEncoding.GetString(m_hdrbytes, (int)HdrOffsets.NTXHEADER_ORDNAME, 12);
                    // Some NTX files have stuff at the end of the names, I suspect they are NULL terminated but then filled with the
                    // value at address 0 at the time of writing.
                    // We don't care. So trim them off.
                    char[] z;
                    char[] zz = new char[1];
                    zz[0] = '\0';
                    z = zz;
                    this.m_KeyExpr = this.m_KeyExpr.TrimEnd(z);
                    this.m_ForExpr = this.m_ForExpr.TrimEnd(z);
                    this.m_OrdName = this.m_OrdName.TrimEnd(z);
                    m_FirstRead = false;
                }
                else
                {
                    pStream.Seek(0, System.IO.SeekOrigin.Begin);
                    if (pStream.Read(m_hdrbytes, 0, NTXHEADER_REFRESH_SIZE) == NTXHEADER_REFRESH_SIZE)
                    {
                        f = true;
                    }
                }
                return f;
            }
        }

        /// <summary>
        /// View of one entry in a page: 4-byte child page, 4-byte record number, and key bytes at
        /// ref + 8. Without a page it is a detached entry. Reads are lazy and cached; setters write
        /// through to the page and mark it dirty.
        /// </summary>
        internal class NtxNode
        {
            DBFNTX m_Area;
            int m_iKeyLen;
            long m_lPage;
            uint m_uiRecno;
            Byte[] m_bKey;

            NtxPage m_Page;
            Boolean m_HasPage;
            int m_uiPos;
            int m_iOffSet;
            /// <summary>
            /// Entry offset from the page's ref table, fetched once per Fill.
            /// </summary>
            private int _PageOffSet
            {
                get
                {
                    if (m_iOffSet >= 0)
                        return m_iOffSet;
                    if (m_HasPage)
                    {
                        m_iOffSet = m_Page.GetRef(m_uiPos);
                    }
                    return m_iOffSet;
                }
            }

            public string Key
            {
                get
                {
                    return m_Area.Encoding.GetString(this.KeyBytes,0,m_iKeyLen);
                }
            }

            /// <summary>
            /// With a page, the key bytes are read again on every get, and a set copies m_iKeyLen
            /// bytes into the page.
            /// </summary>
            public Byte[] KeyBytes
            {
                get
                {
                    if (m_HasPage)
                    {
                        int iOfs = this._PageOffSet + 8; // page offset + 8
                        System.Array.Copy(m_Page.Bytes, iOfs, m_bKey, 0, m_iKeyLen);
                    }
                    return m_bKey;
                }
                set
                {
                    System.Array.Copy(value, m_bKey, m_iKeyLen);
                    if (m_HasPage)
                    {
                        int iOfs = this._PageOffSet + 8; // page offset + 8

                        System.Array.Copy(m_bKey, 0, m_Page.Bytes, iOfs, m_iKeyLen);
                        m_Page.Hot = true;
                    }
                }
            }
            /// <summary>
            /// Child page offset. A non-zero value is cached, so a 0 (no child) is read from the
            /// page again on each get. A set writes 4 bytes whenever a page is attached.
            /// </summary>
            public long PageNo { get { if (m_lPage > 0) return m_lPage; if (m_Page != null) { int iOfs = this._PageOffSet; m_lPage = BitConverter.ToInt32(m_Page.Bytes, iOfs); } return m_lPage; } set { this.m_lPage = value; if (m_Page != null) { int iOfs = this._PageOffSet; System.Array.Copy(BitConverter.GetBytes(m_lPage), 0, m_Page.Bytes, iOfs, 4); m_Page.Hot = true; } } }
            /// <summary>
            /// Record number, cached once non-zero; any read error returns the cached value.
            /// </summary>
            public uint Recno
            {
                get
                {
                    try
                    {
                        if (m_uiRecno > 0) return m_uiRecno;
                        if (m_HasPage) { int ofs = this._PageOffSet + 4; m_uiRecno = BitConverter.ToUInt32(m_Page.Bytes, ofs); }
                        return m_uiRecno;
                    }
                    catch (Exception)
                    {
                        return m_uiRecno;
                    }
                }
                set { this.m_uiRecno = value; if (m_HasPage) { int ofs = this._PageOffSet + 4; System.Array.Copy(BitConverter.GetBytes(m_uiRecno), 0, m_Page.Bytes, ofs, 4); m_Page.Hot = true; } }
            }

            public NtxNode(int uiKeyLen, DBFNTX area)
            {
                this.Clear();
                this.m_iKeyLen = uiKeyLen;
                this.m_Area = area;
            }
            /// <summary>
            /// Points this node at slot uiPos of page, dropping cached values; a null page makes it
            /// a detached node.
            /// </summary>
            public void Fill(int uiPos, NtxPage page)
            {
                this.Clear();
                this.m_uiPos = uiPos;
                this.m_Page = page;
                this.m_HasPage = !(page == null);
            }
            /// <summary>
            /// Resets to a detached node with a new zeroed key buffer of MAX_KEY_LEN + 1 bytes.
            /// </summary>
            public void Clear()
            {
                this.m_uiRecno = 0;
                this.m_lPage = 0;
                this.m_bKey = new byte[MAX_KEY_LEN + 1];
                this.m_iOffSet = -1;
                this.m_Page = null;
                this.m_HasPage = false;
            }
        }

        /// <summary>
        /// One 1024-byte page buffer bound to an order's file: a 16-bit key count at offset 0, then
        /// 16-bit refs giving each slot's entry offset. Slots are reordered by moving refs only,
        /// and the page is written back when dirty.
        /// </summary>
        internal class NtxPage
        {
            protected byte[] m_bytes;
            protected FileStream m_Stream;
            protected NtxOrder m_Order;
            protected Boolean m_fHot;
            protected long m_PageNo;

            /// <summary>
            /// Reads the 16-bit value at index * 2; an index past the buffer gives 0.
            /// </summary>
            short get_NodeOffSet(int index)
            {
                try
                {
                    return System.BitConverter.ToInt16(m_bytes, index * 2);
                }
                catch (Exception)
                {
                    return 0;
                }
            }

            void set_NodeOffSet(int index, short uiValue)
            {
                Array.Copy(BitConverter.GetBytes(uiValue), 0, m_bytes, index * 2, 2);
                this.Hot = true;
            }
            public byte[] Bytes
            {
                get
                {
                    return this.m_bytes;
                }
            }
            internal void __Init(NtxOrder _Order)
            {
                m_bytes = new byte[NTXHEADER_SIZE];	/* page size for ntx */
                m_fHot = false;
                m_PageNo = 0;
                m_Order = _Order;
                m_Stream = _Order.m_FileStream;
            }
            internal long PageNo
            {

                get
                {
                    return this.m_PageNo;
                }
                set
                {
                    this.m_PageNo = value;

                }
            }
            /// <summary>
            /// Page 0 is never read from disk and starts zeroed; any other page number loads its
            /// bytes.
            /// </summary>
            internal NtxPage(NtxOrder _Order, long lPageNo)
            {
                __Init(_Order);
                this.m_PageNo = lPageNo;
                if (this.m_PageNo != 0)
                    this._Read();
            }
            /// <summary>
            /// Writes pending changes before reading again, so the disk copy never overwrites a
            /// dirty page.
            /// </summary>
            internal bool _Read()
            {
                bool bRetVal = true;
                if (this.m_fHot)
                    bRetVal = this._Write();
                if (bRetVal)
                {
                    try
                    {
                        this.m_Stream.Seek(this.m_PageNo, System.IO.SeekOrigin.Begin);
                        this.m_Stream.Read(this.m_bytes, 0, NTXHEADER_SIZE);
                        bRetVal = true;
                    }
                    catch (System.Exception)
                    {
                        bRetVal = false;
                    }
                }
                return bRetVal;
            }
            /// <summary>
            /// Writes all 1024 bytes at the page offset only when dirty; the dirty flag is cleared
            /// on success.
            /// </summary>
            internal bool _Write()
            {
                if (!m_fHot)
                    return true;
                bool f;
                try
                {
                    if (m_PageNo < 0)
                    {
                        m_fHot = false;
                    }
                    this.m_Stream.Seek(this.m_PageNo, System.IO.SeekOrigin.Begin);
                    this.m_Stream.Write(m_bytes, 0, NTXHEADER_SIZE);
                    f = true;
                    this.m_fHot = false;
                }
                catch (System.Exception)
                {
                    f = false;
                }
                return f;
            }
            public int NodeCount
            {
                get
                {
                    return this.get_NodeOffSet(0);
                }
                set
                {
                    this.set_NodeOffSet(0, (short)value);
                }
            }

            public NtxNode GetNode(int iPos)
            {
                NtxNode lpTmp = new NtxNode(m_Order.m_uiKeySize, m_Order.m_Area);
                lpTmp.Fill(iPos, this);
                return lpTmp;
            }
            /// <summary>
            /// The ref of slot iPos is stored at 16-bit index iPos + 1, after the count.
            /// </summary>
            public short GetRef(int iPos)
            {
                return this.get_NodeOffSet(iPos + 1);
            }
            public void SetRef(int iPos, short uiNew)
            {
                this.set_NodeOffSet(iPos + 1, uiNew);
            }

            /// <summary>
            /// Assigning either value marks the page dirty; only _Write clears the flag.
            /// </summary>
            public Boolean Hot
            {
                get
                {
                    return this.m_fHot;
                }
                set
                {
                    this.m_fHot = true;
                }
            }
        }

        /// <summary>
        /// Per-order cache of pages keyed by file offset, most recently used at the end. Pages stay
        /// cached until Flush(false). Read loads from disk on a miss, Update also marks the page
        /// dirty, and Append makes a zeroed page without reading.
        /// </summary>
        internal class NtxPageList
        {
            List<NtxPage> m_Pages;
            FileStream m_Stream;
            NtxOrder m_Order;
            /// <summary>
            /// Linear search from the newest end; a hit is moved to the end.
            /// </summary>
            NtxPage _FindPage(long lPageNo)
            {
                int i = this.m_Pages.Count;
                while (--i >= 0)
                {
                    NtxPage pPage = this.m_Pages[i];
                    if (pPage.PageNo == lPageNo)
                    {
                        this.m_Pages.RemoveAt(i);
                        this.m_Pages.Add(pPage);
                        return pPage;
                    }
                }
                return null;
            }

            public NtxPageList(NtxOrder _Order)
            {
                m_Pages = new List<NtxPage>();
                m_Order = _Order;
                this.m_Stream = _Order.m_FileStream;
            }

            public NtxPage Update(long lPageNo)
            {
                NtxPage oUpdate = this.Read(lPageNo);
                oUpdate.Hot = true;
                return oUpdate;
            }
            public NtxPage Append(long lPageNo)
            {
                NtxPage oAppend = _FindPage(lPageNo);
                if (oAppend == null)
                {
                    oAppend = new NtxPage(m_Order, 0);
                    oAppend.PageNo = lPageNo;
                    m_Pages.Add(oAppend);
                }
                oAppend.Hot = true;
                return oAppend;
            }
            public NtxPage Read(long lPageNo)
            {
                NtxPage oPage = _FindPage(lPageNo);
                if (oPage == null)
                {
                    oPage = new NtxPage(this.m_Order, lPageNo);
                    m_Pages.Add(oPage);
                }
                return oPage;
            }
            /// <summary>
            /// Writes every dirty page, stopping at the first failure, then flushes the stream.
            /// With fRetain false, a successful flush also empties the cache.
            /// </summary>
            public bool Flush(Boolean fRetain)
            {
                Boolean f = true;
                try
                {
                    foreach (NtxPage lpPage in this.m_Pages)
                    {
                        f = lpPage._Write();
                        if (!f)
                            break;
                    }
                    if (f)
                        m_Stream.Flush();
                }
                catch (Exception)
                {
                    f = false;
                }
                if (f && (!fRetain))
                    this.m_Pages.Clear();
                return f;
            }
            /// <summary>
            /// Forces a cached page to disk; returns false when the page is not cached.
            /// </summary>
            public Boolean Write(long lPageNo)
            {
                NtxPage oPage = _FindPage(lPageNo);
                if (oPage != null)
                {
                    oPage.Hot = true;
                    return oPage._Write();
                }
                return false;
            }
        }
        /// <summary>
        /// Page buffer the bulk build uses for one tree level, with counters set by __RecalcLevel.
        /// Exp is the level's branching power and Keys the keys planned for the current page.
        /// BaseKeys and ExtraKeys are the even split and its remainder. Parents is the count at
        /// which __PlaceItem closes the page.
        /// </summary>
        internal class NtxLevel : NtxPage
        {
            #region Fields
            int lExp;
            int lBaseKeys;
            int lKeys;
            int liExtraKeys;
            int liParents;
            #endregion
            #region Properties
            public int Exp { get { return lExp; } set { this.lExp = value; } }
            public int BaseKeys { get { return lBaseKeys; } set { this.lBaseKeys = value; } }
            public int Keys { get { return lKeys; } set { this.lKeys = value; } }
            public int ExtraKeys { get { return liExtraKeys; } set { this.liExtraKeys = value; } }
            public int Parents { get { return liParents; } set { this.liParents = value; } }

            #endregion

            /// <summary>
            /// Writes any pending content, then lays out the ref table of an empty page: slot i at
            /// (max + 2) * 2 + i * entry size, with count 0.
            /// </summary>
            public void InitRefs(int uiMaxEntry, int uiEntrySize)
            {
                this.Write(m_PageNo);
                short ofs = (short)((uiMaxEntry + 2) * sizeof(ushort));
                for (int i = 0; i <= uiMaxEntry; i++)
                {
                    this.SetRef(i, ofs);
                    ofs += (short)uiEntrySize;
                }
                NodeCount = 0;
            }

            /// <summary>
            /// A constructor to create a level on the order with uninitalized parameters.
            /// </summary>
            /// <param name="order"></param>
            public NtxLevel(NtxOrder order)
                : base(order, 0)
            {
                lExp = 0;
                lBaseKeys = 0;
                lKeys = 0;
                liParents = 0;
                liExtraKeys = 0;
            }
            /// <summary>
            /// Writes this buffer at lPage, then returns to page number 0 so the buffer can be
            /// reused for the level's next page.
            /// </summary>
            public bool Write(long lPage)
            {
                m_PageNo = lPage;
                bool f = this._Write();
                m_PageNo = 0;
                return f;

            }
        }
        /// <summary>
        /// Ordered list of open orders, with a 1-based focus (0 for none) and the focused order
        /// cached in CurrentOrder.
        /// </summary>
        internal class NtxOrderList
        {
            int m_iNtxFocus;
            List<NtxOrder> m_Orders;
            DBFNTX m_Area;
            NtxOrder m_CurrentOrder;
            public NtxOrderList(DBFNTX area)
            {
                this.m_iNtxFocus = 0; ;
                this.m_Orders = new List<NtxOrder>();
                this.m_Area = area;
                this.m_CurrentOrder = null;
            }

            public int Count
            {
                get
                {
                    return this.m_Orders.Count;
                }
            }
            public int Focus
            {
                get
                {
                    return this.m_iNtxFocus;
                }
            }

            public NtxOrder CurrentOrder
            {
                get
                {
                    return this.m_CurrentOrder;
                }
            }
            public NtxOrder this[int index]
            {
                get
                {
                    if (index >= 0 && index < this.m_Orders.Count)
                        return this.m_Orders[index];
                    return null;
                }
            }

            /// <summary>
            /// Opens an index file as a new order and focuses it. Trying to open more than 16 posts
            /// EG_LIMIT, and any failure or exception clears the focus.
            /// </summary>
            public Boolean Add(DBORDERINFO oi, string lpstrFullPath)
            {
                Boolean f = false; ;
                NtxOrder lpNtxOrder;
                try
                {
                    if (this.m_Orders.Count >= NTX_COUNT)	/* the max. for clipper */
                    {
                        m_Area.PostError(GenCodes.EG_LIMIT, SubCodes.ERDD_INVALID_ORDER, lpstrFullPath);
                        f = false;
                    }
                    else
                    {
                        lpNtxOrder = new NtxOrder(m_Area, oi, lpstrFullPath);
                        m_Orders.Add(lpNtxOrder);
                        f = lpNtxOrder.Open(oi);
                        if (f)
                        {
                            this.m_iNtxFocus = this.m_Orders.Count;
                            this.m_CurrentOrder = lpNtxOrder;
                            oi.sBagName = lpNtxOrder.FileName;
                        }
                    }
                }
                catch (System.Exception)
                {
                    f = false;
                }
                if (!f)
                {
                    m_iNtxFocus = 0;
                    m_CurrentOrder = null;
                }
                return f;
            }
            /// <summary>
            /// Creates an index file; on success it appends the order, focuses it and moves to its
            /// first key.
            /// </summary>
            public Boolean Create(DBORDERCREATEINFO dboci)
            {
                Boolean f;
                try
                {
                    NtxOrder lpNtxOrder = new NtxOrder(this.m_Area);
                    f = lpNtxOrder.Create(dboci);
                    if (f)
                    {
                        this.m_Orders.Add(lpNtxOrder);
                        this.m_iNtxFocus = this.m_Orders.Count;
                        this.m_CurrentOrder = lpNtxOrder;
                        lpNtxOrder.GoTop();
                    }
                }
                catch (System.Exception)
                {
                    f = false;
                }
                return f;
            }
            /// <summary>
            /// Flushes, closes and removes every order from last to first, then clears the focus;
            /// lpdbordInfo is not read.
            /// </summary>
            public Boolean Delete(DBORDERINFO lpdbordInfo)
            {
                NtxOrder lpNtxOrder;

                if (this.m_Orders.Count == 0)
                    return true;
                int i = this.m_Orders.Count;

                while (i > 0)
                {
                    lpNtxOrder = this.m_Orders[i - 1];
                    lpNtxOrder.Flush();
                    lpNtxOrder.Close();
                    m_Orders.RemoveAt(i - 1);
                    i = m_Orders.Count;
                }
                this.m_iNtxFocus = 0;
                this.m_CurrentOrder = null;

                return true;
            }
            /// <summary>
            /// Returns the old focus name and file in oi, then focuses the order given in
            /// oi.itmOrder. This happens after GoCold, and the paths of both old and new orders are
            /// cleared. An unknown order posts EG_NOORDER and leaves no order focused.
            /// </summary>
            public Boolean SetFocus(DBORDERINFO oi)
            {
                Boolean f;
                NtxOrder lpOrder = this.m_CurrentOrder;
                if (lpOrder != null)
                {
                    oi.itmResult = lpOrder.OrderName;
                    oi.sBagName = lpOrder.FileName;
                }
                else
                {
                    oi.itmResult = null;
                    oi.sBagName = null;
                }
                m_iNtxFocus = 0;
                m_CurrentOrder = null;
                m_iNtxFocus = FindOrder(oi.itmOrder);
                if (this.m_iNtxFocus > 0)
                {
                    f = m_Area.GoCold();
                    if (lpOrder != null)
                        lpOrder.SetOffLine();
                    if (f)
                    {
                        this.m_CurrentOrder = this.m_Orders[this.m_iNtxFocus - 1];
                        this.m_CurrentOrder.SetOffLine();
                    }
                }
                else
                {
                    f = false;
                    this.m_Area.PostError(GenCodes.EG_NOORDER, SubCodes.ERDD_NO_ORDER, null);
                }
                return f;
            }
            /// <summary>
            /// Empties and refills every order, choosing the build as NtxOrder.Create does. It then
            /// commits them all, clears their hot flags and moves to the top. A failed truncate
            /// skips that order's refill; the result reflects the last order processed.
            /// </summary>
            public Boolean Rebuild()
            {

                DBORDERCONDINFO lpdbOrdCondInfo = this.m_Area.m_lpdbOrdCondInfo;

                bool fOK = this.GoCold();
                if (!fOK)
                    return false;
                foreach (NtxOrder lpNtxOrder in m_Orders)
                {
                    fOK = lpNtxOrder.Truncate();
                    if (fOK)
                    {
                        if (lpNtxOrder.m_fUnique ||
                            lpNtxOrder.m_fConditional ||
                            lpNtxOrder.m_fDescending ||
                            lpdbOrdCondInfo.fScoped)
                        {
                            fOK = lpNtxOrder.__UCreate(lpdbOrdCondInfo);
                        }
                        else
                        {
                            fOK = lpNtxOrder.__ICreate();
                        }

                    }
                }
                if (fOK)
                {
                    fOK = Flush();
                    if (!fOK)
                        return fOK;
                    foreach (NtxOrder lpNtxOrder in m_Orders)
                    {
                        lpNtxOrder.m_fHot = false;
                    }
                    fOK = m_Area.GoTop();
                }
                return fOK;

            }

            /// <summary>
            /// Looks up the name (DBOI_NAME) or file (DBOI_BAGNAME) of a 1-based order. An
            /// out-of-range number returns true and leaves strValue unchanged.
            /// </summary>
            private Boolean __GetName(int iOrder, uint uiType, ref string strValue)
            {
                bool fRet = true;
                if (iOrder > 0 && iOrder <= this.m_Orders.Count)
                {
                    NtxOrder lpNtxOrder = this.m_Orders[iOrder - 1];
                    if (uiType == (uint)DBOrderInfo.DBOI_NAME)
                    {
                        strValue = lpNtxOrder.OrderName;
                    }
                    else if (uiType == (uint)DBOrderInfo.DBOI_BAGNAME)
                    {
                        strValue = lpNtxOrder.FileName;
                    }
                    else
                    {

                        strValue = null;
                        fRet = false;
                    }
                }

                return fRet;
            }
            /// <summary>
            /// Resolves an order reference to a 1-based number. Null means the current focus;
            /// numbers from 0 to Count are kept and others give 0; strings are matched by name,
            /// ignoring case. Any other type gives 0.
            /// </summary>
            public int FindOrder(Object uOrder)
            {
                int iRetVal = 0;
                if (uOrder == null)
                {
                    iRetVal = m_iNtxFocus;
                }
                else
                {
                    TypeCode eType = Type.GetTypeCode(uOrder.GetType());
                    switch (eType)
                    {
                        case TypeCode.Int16:
                        case TypeCode.Int32:
                        case TypeCode.Int64:
                        case TypeCode.Single:
                        case TypeCode.Double:
                            int iOrder = Convert.ToInt32(uOrder);
                            if (!(iOrder < 0 || iOrder > this.m_Orders.Count))
                            {
                                iRetVal = iOrder;
                            }
                            break;

                        case TypeCode.String:
                            iRetVal = this.__GetNamePos((string)uOrder);
                            break;
                        default:
                            break;
                    }
                }
                return iRetVal;
            }

            /// <summary>
            /// Commits each order and stops at the first failure.
            /// </summary>
            public bool Flush()
            {
                int i;
                bool f = true;
                for (i = 0; i < this.m_Orders.Count; i++)
                {
                    NtxOrder oTag = this.m_Orders[i];
                    f = oTag.Commit();
                    if (!f)
                        break;
                }
                return f;
            }
            /// <summary>
            /// Updates keys in every order for the current record, stopping at the first failure.
            /// </summary>
            public bool GoCold()
            {
                int i;
                bool f = true;
                for (i = 0; i < this.m_Orders.Count; i++)
                {
                    NtxOrder lpTag = this.m_Orders[i];
                    f = lpTag.GoCold();
                    if (!f)
                        break;
                }
                return f;
            }
            /// <summary>
            /// Saves every order's key for the record about to be edited.
            /// </summary>
            public bool GoHot()
            {
                int i;
                bool f = true;

                for (i = 0; i < this.m_Orders.Count; i++)
                {
                    NtxOrder lpTag = this.m_Orders[i];
                    f = lpTag.__KeySave(m_Area.m_lRecno);
                    if (!f)
                        break;
                }
                return f;
            }

            private int __GetNamePos(String strOrderName)
            {
                if (this.m_Orders.Count > 0)
                {
                    for (int i = 0; i < this.m_Orders.Count; i++)
                    {
                        NtxOrder lpTag = this.m_Orders[i];
                        if (String.Equals(lpTag.OrderName, strOrderName, StringComparison.OrdinalIgnoreCase))
                            return (i + 1);
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Lock parameters of one order: file, reader slot number (liSpace), retries, tag number
        /// (set to 1 by Open and Create) and the exclusive lock byte offset.
        /// </summary>
        internal class NtxLockInfo
        {
            public System.IO.FileStream hfTag;
            public int liSpace;
            public uint uiRetries;
            public int liTag;
            public int lLockOffset;

            public NtxLockInfo()
            {
                hfTag = null;
                liSpace = 0;
                uiRetries = 0;
                liTag = 0;
                lLockOffset = 0;
            }
        }
        /// <summary>
        /// Search modes of __Locate: Left for an exact hit or insert position, LeftFound which also
        /// returns the next key, Right for after equal keys, and Bottom and Top for the ends.
        /// </summary>
        internal enum NtxSearchMode
        {
            Left = 0,
            LeftFound = 1,
            Right = 2,
            Bottom = 3,
            Top = 4
        }
    }
}
