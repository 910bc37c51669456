/*
 * Stores and retrieves the memo fields of a DBF table in a separate FlexFile memo file through a
 * FlexArea, while every other field and record operation goes to the base driver. The table record
 * holds only a block reference for each memo field. That reference is read or written by briefly
 * relabelling the field as Character or Numeric so the base code converts it, and the real type is
 * kept in a shadow array. A new memo value always goes to a fresh block, and the block it replaces
 * is queued per field and freed in GoCold or CloseMemFile. CreateMemFile or OpenMemFile must run
 * before any memo access, because they build the memo area and the per-field arrays. Bulk copies
 * to another workarea of this driver split the memo-to-memo items out in Trans and copy their
 * blocks directly in TransRec.
 */
#region USING

using System;
using System.IO;
using System.Reflection;

using LansaLin.FlexFile;

#endregion USING
namespace LansaLin
{
    /// <summary>
    /// Extends the base DBF driver with FlexFile memo handling. Calls that name a non-memo field,
    /// or that reach a table with no memo area, are passed to the base.
    /// </summary>
    public class DBFCDX : _DBFCDX
    {
        #region CONSTANTS
        /// <summary>
        /// Extension used for the memo file name when RDDBase.RT_MemoExt is null, and reported by
        /// DBI_MEMOEXT2 when the memo area has no file name.
        /// </summary>
        private const string MEMOEXT = ".FPT";

        /// <summary>
        /// Name returned by SysName. Trans compares the destination's SysName with it to decide
        /// whether memo blocks can be copied directly between memo files.
        /// </summary>
        private const string RDDNAME = "DBFCDX";

        /// <summary>
        /// Chunk size for both file-transfer callbacks, and the buffer size of the FileStreams that
        /// _ExportFile creates.
        /// </summary>
        private const int FILE_XFER_BUFFERSIZE = 4096;

        /// <summary>
        /// Carries the workarea, the open input stream and the file name into the static
        /// ImportFileCallback, through the user-data object given to FlexArea.PutData.
        /// </summary>
        private class ImportFilePassThru
        {
            internal object lpa = null;             // Originating workarea.
            internal FileStream hInputFile = null;  // Input file handle.
            internal String lpszFileName = null;    // Input filename.
        }

        /// <summary>
        /// Carries the workarea, the open output stream and the file name into the static
        /// ExportFileCallback, through the user-data object given to FlexArea.GetData.
        /// </summary>
        private class ExportFilePassThru
        {
            internal object lpa = null;             // Originating workarea.
            internal FileStream hOutputFile = null; // Output file handle.
            internal String lpszOutputFilename = null;  // Output filename.
        }
        #endregion CONSTANTS

        #region PRIVATE_MEMBER_VARIABLES
        /// <summary>
        /// Memo file handler. It is null until _InitIvars runs from CreateMemFile or OpenMemFile,
        /// and Dispose sets it back to null. Several methods test it for null to tell whether this
        /// table has memo support at all.
        /// </summary>
        private FlexArea                m_flexarea;      // FlexFile DBT handler.

        /// <summary>
        /// Export mode used by GetValueFile. It is set only through Info(DBI_MEMOEXT), to
        /// DBI_TABLEEXT or DBI_FULLPATH. Until then it holds default(DBInfo), which _ExportFile
        /// treats like any mode other than DBI_TABLEEXT.
        /// </summary>
        private DBInfo                  m_wExportMode;   // How to export memo fields.

        /// <summary>
        /// Field types captured when the memo file is set up. The types in m_fields are swapped to
        /// Character or Numeric while a block reference is read or written, so _IsMemoField and
        /// Trans consult this copy instead.
        /// </summary>
        private DBFFIELD.FieldType[]    m_FieldTypes;    // Shadow of copy of fields.

        /// <summary>
        /// Per-field nesting depth of the temporary type swap. Only the call that raises a count
        /// from 0 changes the field type, and only the call that brings it back to 0 restores Memo.
        /// </summary>
        private UInt32[]                m_uipMemoFakeCounters; // Shadow of fields.

        /// <summary>
        /// Per-field flag showing that m_PendingDeleteInfo holds a block that a new value replaced
        /// but that has not been freed yet.
        /// </summary>
        private bool[]                  m_bPendingDeletes; // Field index of pending deletes.

        /// <summary>
        /// The block reference a memo field held before its first overwrite since the last GoCold.
        /// GoCold or CloseMemFile frees it.
        /// </summary>
        private DBFMemoInfo[]           m_PendingDeleteInfo;

        /// <summary>
        /// Memo-to-memo transfer items that Trans splits from the caller's list. It is filled
        /// before base.Trans runs and replaced after it, so TransRec copies memo blocks only within
        /// that window.
        /// </summary>
        private DBTRANSINFO             m_Flextri = null;// Local transfer info.

        private String m_szDrivername = RDDNAME;

        /// <summary>
        /// Guards Dispose so the memo area is released only once.
        /// </summary>
        private bool m_disposed;

        #endregion PRIVATE_MEMBER_VARIABLES

        #region PUBLICS
        #region CONSTRUCTORS, DESTRUCTORS, DISPOSE

        /// <summary>
        /// Leaves all memo state empty. The FlexArea and the per-field arrays are built later by
        /// _InitIvars, once the field count is known.
        /// </summary>
        public DBFCDX()
        {
            m_flexarea  = null;
            m_szDrivername = RDDNAME;
            m_wExportMode = default(DBInfo);
            m_FieldTypes = null;
            m_uipMemoFakeCounters = null;
            m_bPendingDeletes = null;
            m_PendingDeleteInfo = null;
        }

        /// <summary>
        /// Builds a new FlexArea and four arrays indexed by field number and sized to
        /// m_uiFieldCount, so the fields must already be defined. Each field's type must still be
        /// its declared type (Memo for memo fields) when this runs. On the false path every member
        /// is cleared together, so the arrays are never left half built.
        /// </summary>
        private bool _InitIvars()
        {
            bool ok = true;
            m_flexarea = new FlexArea(RDDBase.RT_ErrInfo);

            m_FieldTypes = new DBFFIELD.FieldType[m_uiFieldCount];
            m_uipMemoFakeCounters = new UInt32[m_uiFieldCount];
            m_bPendingDeletes = new bool[m_uiFieldCount];
            m_PendingDeleteInfo = new DBFMemoInfo[m_uiFieldCount];

            if (m_flexarea == null || m_FieldTypes == null || m_uipMemoFakeCounters == null ||
                m_bPendingDeletes == null || m_PendingDeleteInfo == null)
            {
                m_flexarea = null;
                m_FieldTypes = null;
                m_uipMemoFakeCounters = null;
                m_bPendingDeletes = null;
                m_PendingDeleteInfo = null;
                ok = false;
            }
            else
            {
                // Copies each field's declared type into the shadow array that _IsMemoField relies
                // on.
                for (uint i = 0; i < m_uiFieldCount; i++)
                {
                    m_FieldTypes[i] = m_fields[i].fieldType;
                }
            }

            return ok;
        }
        #endregion CONSTRUCTORS, DESTRUCTORS, DISPOSE

        #region RDD_VIRTUAL_ENTRYPOINTS

        /// <summary>
        /// Answers field-level blob queries for memo fields from the memo file. Any ordinal not
        /// handled here, and any non-memo field, goes to base.FieldInfo. For DBS_BLOB_TYPE, a block
        /// reference that cannot be read also falls through to the base.
        /// </summary>
        public override bool FieldInfo(
            UInt32      uiIndex,
            DBFieldInfo uiOrdinal,
            ref object  lpitm)
        {
            bool    ok;
            bool    fHandled    = false;

            ok = true;
            // Check if this is a field we are interested in.
            if (_IsMemoField(uiIndex))
            {
                DBFMemoInfo memoinfo = new DBFMemoInfo();

                switch (uiOrdinal)
                {
                // Maps the stored FlexFile data type to a one-letter string. Text kinds and
                // overflow blobs give "C", blob and UDT give "A", the general kinds give "O", a
                // version number gives "U", and anything else gives "?". Unlike _BlobDirectType,
                // FPT_NONE gives "?" here and the result is a string, not a char.
                case DBFieldInfo.DBS_BLOB_TYPE:
                    if (_GetMemoBlockNumber(uiIndex, memoinfo))
                    {
                        switch (m_flexarea.GetDataType(memoinfo))
                        {
                        case FPT_DATATYPES.FPT_TEXT:
                        case FPT_DATATYPES.FPT_TEXT_92:
                        case FPT_DATATYPES.FPT_TEXT_OVL:
                        case FPT_DATATYPES.FPT_BLOB_OVL:
                             lpitm = "C";
                             break;
                        case FPT_DATATYPES.FPT_UDT:
                        case FPT_DATATYPES.FPT_BLOB:
                           lpitm = "A";
                             break;
                        case FPT_DATATYPES.FPT_GEN:
                        case FPT_DATATYPES.FPT_GEN_OVL:
                            lpitm = "O";
                            break;
                        case FPT_DATATYPES.FPT_VERSNUM:
                            lpitm = "U";
                            break;
                        case FPT_DATATYPES.FPT_NONE:
                        case FPT_DATATYPES.FPT_TOTBLOB:
                        case FPT_DATATYPES.FPT_MEMO:
                        case FPT_DATATYPES.FPT_OLE_OVL:
                        case FPT_DATATYPES.FPT_PICTURE:
                        default:
                            lpitm = "?";
                            break;
                        }

                        fHandled = true;
                    }
                    break;
                // Returns the block reference in the form given by GetFlex2PreparedBlockNumber.
                // When the reference cannot be read, lpitm is left unchanged and false is
                // returned.
                case DBFieldInfo.DBS_BLOB_ROOT:
                    ok = _GetMemoBlockNumber(uiIndex, memoinfo);
                    if (ok)
                    {
                        lpitm = memoinfo.GetFlex2PreparedBlockNumber();
                    }
                    fHandled = true;
                    break;

                // lpitm must hold a boxed UInt32, because the unboxing cast accepts no other type.
                // The result of writing the reference is not passed back, so ok keeps its initial
                // true.
                case DBFieldInfo.DBS_BLOB_ROOT_PUT:
                    _PutMemoBlockNumber(uiIndex, (UInt32)lpitm);
                    fHandled = true;
                    break;

                // The length and position of the memo data are taken from the block reference in
                // the current record.
                case DBFieldInfo.DBS_BLOB_LEN:
                    ok = _GetMemoBlockNumber(uiIndex, memoinfo);
                    if (ok)
                    {
                        lpitm = m_flexarea.GetDataLen(memoinfo);
                    }
                    fHandled = true;
                    break;

                case DBFieldInfo.DBS_BLOB_POINTER:
                    ok = _GetMemoBlockNumber(uiIndex, memoinfo);
                    if (ok)
                    {
                        lpitm = m_flexarea.GetDataPos(memoinfo);
                    }
                    fHandled = true;
                    break;

                // DBS_BLOB_OFFSET and unknown ordinals leave fHandled false and go to the base.
                case DBFieldInfo.DBS_BLOB_OFFSET:
                default:
                    break;
                }
            }

            if (false == fHandled)
            {
                ok = base.FieldInfo(uiIndex, uiOrdinal, ref lpitm);
            }

            return ok;
        }

        /// <summary>
        /// Flushes the memo file before the table. Tables without a memo area skip the first step.
        /// </summary>
        public override bool Flush()
        {
            if (m_flexarea != null)
            {
                m_flexarea.Flush();
            }
            return base.Flush();
        }

        /// <summary>
        /// A memo field returns the decoded text of its memo, with start 0 and length 0 passed to
        /// _VOGetMemoData. Other fields are read by the base, including a numeric field that may
        /// hold a block number.
        /// </summary>
        public override bool GetValue(UInt32 uiField, ref object lpitm)
        {
            bool ok;

            // Check if this is a field we are interested in.
            if (_IsMemoField(uiField))
            {
                // Requested field is a memo field.
                DBFMemoInfo memoinfo = new DBFMemoInfo();

                // Clears any earlier FlexFile error, so a report after a failed read refers to
                // this call only.
                m_flexarea.ResetFlexError();
                ok = _GetMemoBlockNumber(uiField, memoinfo);
                if (ok)
                {
                    ok = _VOGetMemoData(memoinfo, 0, 0, ref lpitm);
                }
                else
                {
                    // A failed reference read reports the FlexFile error and leaves lpitm as it
                    // was.
                    _RDDErrorRetry(m_flexarea);
                }
            }
            else
            {
                // Could be numeric memo file pointer, so let it go to base.
                ok = base.GetValue(uiField, ref lpitm);
            }

            return ok;
        }

        /// <summary>
        /// For a memo field, the length comes from the memo data the block reference points to. If
        /// the reference cannot be read, the length is 0 and false is returned. Any FlexFile error
        /// from the lookup is reported in either case.
        /// </summary>
        public override bool GetVarLen(UInt32 uiField, ref UInt32 lpdwLength)
        {
            bool ok;

            // Check if this is a field we are interested in.
            if (_IsMemoField(uiField))
            {
                // Requested field is a memo field.
                DBFMemoInfo memoinfo = new DBFMemoInfo();

                m_flexarea.ResetFlexError();
                ok = _GetMemoBlockNumber(uiField, memoinfo);
                if (ok == true)
                {
                    lpdwLength = m_flexarea.GetDataLen(memoinfo);
                    if (lpdwLength > UInt32.MaxValue)
                    {
                        lpdwLength = 0;
                    }
                }
                else
                {
                    lpdwLength = 0;
                }
                _RDDError(m_flexarea);
            }
            else
            {
                // Could be numeric memo file pointer, so let it go to base.
                ok = base.GetVarLen(uiField, ref lpdwLength);
            }

            return ok;
        }

        /// <summary>
        /// Commits the record through the base first. Only if that succeeds does it free each memo
        /// block queued in m_bPendingDeletes, clearing each flag. A failed delete is reported but
        /// does not stop the loop, since ok is not changed inside it.
        /// </summary>
        public override bool GoCold()
        {
            bool ok = base.GoCold();

            // m_bPendingDeletes is null when no memo state was set up for this table.
            if (ok && m_bPendingDeletes != null)
            {
                for (uint i = 0; i < m_uiFieldCount && ok != false; i++)
                {
                    if (m_bPendingDeletes[i] == true)
                    {
                        m_flexarea.ResetFlexError();
                        m_flexarea.Delete(m_PendingDeleteInfo[i]);
                        m_bPendingDeletes[i] = false;
                        _RDDError(m_flexarea);
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Writes a memo value. The new data always goes into a fresh block (block 0 is handed to
        /// _VOPutMemoData), the record gets the new block number, and the block the record held
        /// before is queued for deletion. Non-memo fields go to base.PutValue.
        /// </summary>
        public override bool PutValue(UInt32 uiField, object lpitm)
        {
            bool    ok = false;

            UInt32  ulBlock = 0;

            // Check if this is a field we are interested in.
            if (_IsMemoField(uiField))
            {
                // Requested field is a memo field.
                DBFMemoInfo memoinfo = new DBFMemoInfo();

                // At end of file there is no record to update, so nothing is written and ok keeps
                // its initial false.
                if (m_fEof == false)
                {
                    m_flexarea.ResetFlexError();

                    // The outer loop ends once the lock succeeds, because the break below runs
                    // whether or not the write worked. It also ends when _RDDErrorRetry returns
                    // false, which it does in every case, so the body runs once.
                    do
                    {
                        if (m_flexarea.LockIfShared)
                        {
                            // The old block reference is read under the memo lock and before
                            // GoHot, so memoinfo describes the block the record pointed to before
                            // this write.
                            ok = _GetMemoBlockNumber(uiField, memoinfo);
                            if (ok)
                            {
                                ok = GoHot();
                                if (ok)
                                {
                                    do
                                    {
                                        // ulBlock receives the number of the newly written block.
                                        // Compression follows the memo area's current mode.
                                        _VOPutMemoData(lpitm,
                                            0,
                                            ref ulBlock,
                                            m_flexarea.CompMode,
                                            false);
                                        ok = !m_flexarea.IsError;
                                        if (!ok)
                                        {
                                            _RDDError(m_flexarea);
                                            break;
                                        }
                                        else
                                        {
                                            ok = _PutMemoBlockNumber(uiField, ulBlock);
                                            // Only a record that held data has an old block to
                                            // free. The first overwrite since the last GoCold
                                            // queues that block. A later overwrite at once frees
                                            // the block the previous overwrite created, while the
                                            // block queued first stays pending.
                                            if (ok && !memoinfo.NoData)
                                            {
                                                if (m_bPendingDeletes[uiField] == false)
                                                {
                                                    m_PendingDeleteInfo[uiField] = memoinfo;
                                                    m_bPendingDeletes[uiField] = true;
                                                }
                                                else
                                                {
                                                    // Error ignored until rewrite record update.
                                                    m_flexarea.Delete(memoinfo);
                                                    _RDDError(m_flexarea);
                                                }
                                            }
                                            else
                                            {
                                                // Reached when the reference write failed or the old
                                                // reference held no data. In both cases any FlexFile
                                                // error is reported and the loop stops here, because
                                                // _RDDErrorRetry returns false.
                                                if (false == _RDDErrorRetry(m_flexarea))
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    } while (ok == false);
                                }
                            }
                            // The lock is released after every locked attempt, whatever its
                            // outcome.
                            m_flexarea.UnLockIfShared();
                            break;
                        }
                        else
                        {
                            // The lock was not obtained, so the error is reported and the loop
                            // ends with ok still false.
                            if (false == _RDDErrorRetry(m_flexarea))
                            {
                                break;
                            }
                        }
                    } while (ok == false);
                }
            }
            else
            {
                // Could be numeric memo file pointer, so let it go to base.
                ok = base.PutValue(uiField, lpitm);
            }

            return ok;
        }

        /// <summary>
        /// Handles the table-level queries that involve the memo file and passes the rest to
        /// base.Info. For every ordinal handled here, true is returned whatever the case's own
        /// result. Failures are surfaced only through _RDDError.
        /// </summary>
        public override bool Info(DBInfo uiOrdinal, ref object lpitm)
        {
            bool    ok;
            bool    fHandled;

            ok = true;
            fHandled = false;
            if (m_flexarea != null)
            {
                m_flexarea.ResetFlexError();
            }

            // The version comes from the executing assembly's AssemblyVersionAttribute when one is
            // found, and otherwise from the base. Either way true is returned before the memo
            // checks below.
            if (uiOrdinal == DBInfo.DBI_VERSION)
            {
                object[] asVersionInfo = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyVersionAttribute), false);

                if (asVersionInfo.Length > 0)
                {
                    lpitm = ((AssemblyVersionAttribute)asVersionInfo[0]).Version;
                }
                else
                {
                    // Let the base driver supply the infomation via the GetType of this class.
                    base.Info(uiOrdinal, ref lpitm);
                }

                return true;
            }

            // Without a memo area nothing is handled here, so every ordinal goes to the base.
            if (!fHandled && m_flexarea != null)
            {
                fHandled = true;

                switch (uiOrdinal)
                {
                // Reports that whole records cannot be put into this table.
                case DBInfo.DBI_CANPUTREC:
                    lpitm = false;
                    break;

                case DBInfo.DBI_INTEGRITY:
                    lpitm = m_flexarea.Integrity();
                    break;

                // Calls AbandonIndexes on the memo area and leaves lpitm unchanged.
                case DBInfo.DBI_POSITIONED:
                    m_flexarea.AbandonIndexes();
                    break;

                case DBInfo.DBI_BLOB_DIRECT_GET:
                    ok = _BlobDirectGet(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DBI_BLOB_DIRECT_PUT:
                    ok = _BlobDirectPut(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DBI_BLOB_DIRECT_TYPE_READ:
                    ok = _BlobDirectType(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DBI_BLOB_DIRECT_LEN:
                    ok = _BlobDirectLen(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DBI_BLOB_DIRECT_EXPORT:
                    ok = _BlobDirectExport(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DBI_BLOB_DIRECT_IMPORT:
                    ok = _BlobDirectImport(m_flexarea, ref lpitm);
                    break;

                // lpitm must be an object array holding a 1-based field number, an optional start
                // and an optional length, each a boxed Int32. A start or length of another type is
                // ignored and stays 0. For example, {3, 10, 5} reads field index 2 with start 10
                // and length 5, and the text replaces the array in lpitm.
                case DBInfo.DBI_GETMEMODATA:
                    try
                    {
                        Object[] arguments = (Object[])lpitm;
                        uint uiField = (UInt32)((int)arguments[0] - 1);
                        uint ulStart = 0;
                        uint ulLength = 0;

                        if (arguments[1] != null)
                        {
                            try
                            {
                                ulStart = (uint)(int)arguments[1];
                            }
                            catch (Exception) {}
                        }

                        if (arguments[2] != null)
                        {
                            try
                            {
                                ulLength = (uint)(int)arguments[2];
                            }
                            catch (Exception) {}
                        }

                        DBFMemoInfo memoinfo = new DBFMemoInfo();
                        ok = _GetMemoBlockNumber(uiField, memoinfo);
                        ok = _VOGetMemoData(memoinfo, ulStart, ulLength, ref lpitm);
                        _RDDErrorRetry(m_flexarea);
                    }
                    catch (Exception e)
                    {
                        // A bad argument shape, such as lpitm not being an object array, is
                        // recorded as an invalid-parameter read error.
                        m_flexarea.Error(FLEX_ERR.FLS_ERR_DBTREAD,
                            FLEXAPI_ERR.FLFERR_PARAM_INVALID_003,
                            FLEXAPI_ERR.FLFERR_PARAM_INVALID_003, e);
                        ok = false;
                    }
                    break;

                // lpitm must be a boxed Int32 naming DBI_TABLEEXT or DBI_FULLPATH, and it becomes
                // the export mode for later GetValueFile calls. Any other value records an
                // unsupported error and leaves the mode unchanged.
                case DBInfo.DBI_MEMOEXT:
                    try
                    {
                        DBInfo  wExportMode = (DBInfo)((int)lpitm);

                        if (wExportMode == DBInfo.DBI_TABLEEXT || wExportMode == DBInfo.DBI_FULLPATH)
                        {
                            m_wExportMode = wExportMode;
                        }
                        else
                        {
                            m_flexarea.Error(FLEX_ERR.FLS_ERR_INTERNAL,
                                FLEXAPI_ERR.FLFERR_UNSUPPORTED,
                                FLEXAPI_ERR.FLFERR_UNSUPPORTED_013);
                        }
                    }
                    catch (Exception e)
                    {
                        m_flexarea.Error(FLEX_ERR.FLS_ERR_INTERNAL,
                            FLEXAPI_ERR.FLFERR_UNSUPPORTED,
                            FLEXAPI_ERR.FLFERR_UNSUPPORTED_013, e);
                        ok = false;
                    }
                    break;

                case DBInfo.DBI_BLOB_ROOT_GET:
                    ok = _BlobRootGet(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DBI_BLOB_ROOT_PUT:
                    ok = _BlobRootPut(m_flexarea, ref lpitm);
                    break;

                // The lock result from the memo area is returned in lpitm as a bool.
                case DBInfo.DBI_BLOB_ROOT_LOCK:
                    {
                        bool fValue = false;

                        ok = _BlobRootLock(ref fValue);
                        lpitm = fValue;
                    }
                    break;

                // The unlock always puts true in lpitm.
                case DBInfo.DBI_BLOB_ROOT_UNLOCK:
                    {
                        bool fValue = false;

                        ok = _BlobRootUnlock(ref fValue);
                        lpitm = fValue;
                    }
                    break;

                case DBInfo.DBI_MEMOHANDLE:
                    lpitm = m_flexarea.FileHandle;
                    break;

                case DBInfo.DBI_MEMOBLOCKSIZE:
                    lpitm = m_flexarea.BlockSize;
                    break;

                // Gives the memo file's extension with its leading dot, for example ".FPT" for
                // "orders.FPT". MEMOEXT is used when no file name is known.
                case DBInfo.DBI_MEMOEXT2:
                    {
                        String filename = m_flexarea.FileName;

                        lpitm = (filename == null) ? MEMOEXT : System.IO.Path.GetExtension(filename);
                    }
                    break;

                // These memo ordinals are not handled here. Like any unknown ordinal, they go to
                // the base.
                case DBInfo.DBI_MEMO_DATA_SETTINGS:
                case DBInfo.DBI_MEMO_FIELD_DATA_INFO:
                case DBInfo.DBI_MEMO_FLEX_FILE_INFO:
                case DBInfo.DBI_MEMO_FLEX_ERROR_DESCRIPTION:
                case DBInfo.DBI_MEMO_FLEX_ERROR_CODE:
                case DBInfo.DBI_MEMO_FLEX_ERROR_TEXT:
                default:
                    fHandled = false;
                    break;
                }
            }

            if (!fHandled)
            {
                ok = base.Info(uiOrdinal, ref lpitm);
            }
            else
            {
                // Any FlexFile error the case left behind is reported here.
                if (m_flexarea != null)
                {
                    _RDDError(m_flexarea);
                    ok = true;
                }
                else
                {
                    ok = false;
                }
            }

            return ok;
        }

        /// <summary>
        /// Reports the driver name, which Trans reads from the destination to check that it is also
        /// this driver.
        /// </summary>
        public override bool SysName(ref String name)
        {
            name = m_szDrivername;
            return true;
        }

        /// <summary>
        /// When the current record is deleted, frees the memo block of each memo field before
        /// handing the record to base.PackRec. Each failure is reported and the next field is still
        /// tried. The base's result is what is returned.
        /// </summary>
        public override bool PackRec(uint         lRecno,
                                        ref bool lpfWritten)
        {
            bool        ok;
            bool        fDeleted = false;
            UInt32      i;

            Deleted(ref fDeleted);
            if (fDeleted)
            {
                // The same memoinfo is refilled for each memo field.
                DBFMemoInfo memoinfo = new DBFMemoInfo();

                for (i = 0; i < m_uiFieldCount; ++i)
                {
                    if (_IsMemoField(i))
                    {
                        m_flexarea.ResetFlexError();
                        ok = _GetMemoBlockNumber(i, memoinfo);
                        if (ok)
                        {
                            ok = m_flexarea.Delete(memoinfo);
                        }
                        _RDDError(m_flexarea);
                    }
                }
            }
            return base.PackRec(lRecno, ref lpfWritten);
        }

        /// <summary>
        /// Before the base transfer runs, memo-to-memo items are moved out of the caller's item
        /// list into m_Flextri when the destination is this driver. The base then copies only the
        /// other fields, and TransRec copies the memo blocks. The caller's list is changed in place
        /// and its count reduced. Example: items A (memo to memo), B (character) and C (memo to
        /// memo) with count 3 leave B in the list with count 1, and A and C in m_Flextri.
        /// </summary>
        public override bool Trans(DBTRANSINFO lpDbtri)
        {
            bool            ok;
            UInt32          i, src, dst;

            String srcAW = null;
            if (m_flexarea != null)
            {
                m_flexarea.ResetFlexError();
                // Clears the two lowest flag bits on the caller's transfer info before it is
                // copied and passed to the base.
                lpDbtri.uiFlags &= ~3;
                m_Flextri = new DBTRANSINFO(lpDbtri.uiItemCount);
                m_Flextri.lpaDest = lpDbtri.lpaDest;
                m_Flextri.dbsci = lpDbtri.dbsci;
                m_Flextri.uiFlags = lpDbtri.uiFlags;
                m_Flextri.uiItemCount = 0;

                lpDbtri.lpaDest.SysName(ref srcAW);
                // Only a destination that reports the same driver name is cast to DBFCDX. Any
                // other destination keeps all its items and lets the base transfer them.
                if (srcAW == m_szDrivername)
                {
                    DBFCDX    lpaDbfcdx = (DBFCDX)lpDbtri.lpaDest;

                    // i advances only when an item stays, because after a removal the next item
                    // has shifted into position i. Trace with A, B, C: A is moved out and B, C
                    // shift down (count 2). B stays (i becomes 1). C is moved out (count 1).
                    i = 0;
                    while (i < lpDbtri.uiItemCount)
                    {
                        src = lpDbtri.lpTransItems[i].uiSource;
                        dst = lpDbtri.lpTransItems[i].uiDest;

                        // Both ends must be memo fields. The destination's shadow types are null
                        // when it has no memo state.
                        if (m_FieldTypes[src] == DBFFIELD.FieldType.Memo &&
                            lpaDbfcdx.fieldTypes != null &&
                            lpaDbfcdx.fieldTypes[dst] == DBFFIELD.FieldType.Memo)
                        {
                            m_Flextri.lpTransItems[m_Flextri.uiItemCount] = lpDbtri.lpTransItems[i];
                            ++m_Flextri.uiItemCount;

                            if (i < lpDbtri.uiItemCount - 1)
                            {
                                Array.Copy(lpDbtri.lpTransItems, i + 1, lpDbtri.lpTransItems, i, (lpDbtri.uiItemCount - 1) - i);
                            }
                            --lpDbtri.uiItemCount;
                        }
                        else
                        {
                            ++i;
                        }
                    }
                }
            }

            ok = base.Trans(lpDbtri);

            // Replaces m_Flextri with a new DBTRANSINFO sized for zero items once the base
            // transfer has finished.
            if (m_flexarea != null)
            {
                m_Flextri = new DBTRANSINFO(0);
            }

            return ok;
        }

        /// <summary>
        /// Transfers one record. Non-memo items go through the base. Each memo item in m_Flextri is
        /// copied from the source block into the destination's memo file, and the new block number
        /// is written into the destination record. If a memo copy or reference write fails, the
        /// destination record is deleted and the loop stops.
        /// </summary>
        public override bool TransRec(DBTRANSINFO lpDbtri)
        {
            bool            ok;
            UInt32          i;
            DBFMemoInfo     srcInfo = new DBFMemoInfo();
            UInt32          newBlockNumber = 0;

            ok = true;
            // When every item was a memo item, nothing is left for the base, so base.TransRec is
            // skipped.
            if (lpDbtri.uiItemCount > 0)
            {
                ok = base.TransRec(lpDbtri);
            }

            // Memo copies happen only after a successful base step and only while Trans has filled
            // m_Flextri. When base.TransRec was skipped, the destination record is first appended
            // with fReleaseLocks set to true.
            if (ok == true && m_Flextri != null && m_Flextri.uiItemCount > 0)
            {
                // New record written?
                if (lpDbtri.uiItemCount == 0)
                {
                    // This is a bit crufty, but if this was a new record being written
                    // the expectation AT.APPEND, AT.TRANSFERREC, AT.PUTREC, will be that
                    // RT_Append will be called with fReleaseLocks == TRUE.
                    // Short version - just call with fReleaseLocks == TRUE.
                    ok = ((DBFCDX)lpDbtri.lpaDest).Append(true);
                }
                if (ok == true)
                {
                    // The source memo file stays locked for the whole copy loop and is unlocked
                    // afterwards. If the lock fails, the error is reported and no memo data is
                    // copied.
                    if (m_flexarea.LockIfShared)
                    {
                        for (i = 0; i < m_Flextri.uiItemCount; ++i)
                        {
                            ok = _GetMemoBlockNumber(m_Flextri.lpTransItems[i].uiSource, srcInfo);
                            if (ok)
                            {
                                // CopyData writes the source block's data into the destination's
                                // memo area, and its return value is the block number stored in
                                // the destination record.
                                newBlockNumber = m_flexarea.CopyData(srcInfo, ((DBFCDX)lpDbtri.lpaDest).flexArea);
                                _RDDErrorRetry(m_flexarea);
                            }
                            if (ok == true)
                            {
                                ok = ((DBFCDX)lpDbtri.lpaDest)._PutMemoBlockNumber(m_Flextri.lpTransItems[i].uiDest, newBlockNumber);
                            }
                            if (ok == false)
                            {
                                ((DBFCDX)lpDbtri.lpaDest).DeleteRecord();
                                break;
                            }
                        }
                        m_flexarea.UnLockIfShared();
                    }
                    else
                    {
                        _RDDErrorRetry(m_flexarea);
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Empties the table through the base, then empties the memo file. The memo step is skipped
        /// if the base fails or there is no memo area. The loop body runs once, because
        /// _RDDErrorRetry always returns false.
        /// </summary>
        public override bool Zap()
        {
            bool ok;

            ok = base.Zap();
            if (ok && m_flexarea != null)
            {
                m_flexarea.ResetFlexError();
                do
                {
                    ok = m_flexarea.Zap();
                } while (_RDDErrorRetry(m_flexarea) && !ok);
            }

            return ok;
        }

        /// <summary>
        /// Frees each replaced block that is still queued, then closes the memo file. Each pending
        /// flag is cleared even when its delete fails. The returned value is taken from the memo
        /// area's error state after Close, which overwrites the delete results.
        /// </summary>
        public override bool CloseMemFile()
        {
            bool ok = true;
            if (m_flexarea != null)
            {
                m_flexarea.ResetFlexError();
                for (UInt32 i = 0; i < m_uiFieldCount; ++i)
                {
                    if (m_bPendingDeletes[i] == true)
                    {
                        ok = m_flexarea.Delete(m_PendingDeleteInfo[i]);
                        m_bPendingDeletes[i] = false; // We had better recover from failure!
                    }
                }
                m_flexarea.Close();
                ok = !m_flexarea.IsError;
                _RDDError(m_flexarea);
            }
            return ok;
        }
        #endregion RDD_VIRTUAL_ENTRYPOINTS
        #region DISPOSE

        /// <summary>
        /// Disposes the memo area only when disposing is true, and only on the first call. The base
        /// Dispose runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( !m_disposed )
            {
                if( disposing )
                {
                    if (m_flexarea != null) {
                        m_flexarea.Dispose();
                        m_flexarea = null;
                    }
                }

                m_disposed = true;
            }

             base.Dispose(disposing);
        }
        #endregion DISPOSE
        #endregion PUBLICS
        #region PROTECTEDS
        #endregion PROTECTEDS
        #region PRIVATES

        /// <summary>
        /// For a table with memo fields, builds the memo state, derives the memo file name from the
        /// table name, creates the memo file with the configured block size and then opens it. A
        /// table without memo fields returns true with nothing created.
        /// </summary>
        public override bool CreateMemFile(DBOPENINFO lpdboi)
        {
            bool    ok;
            UInt16  memoBlockSize = 0;

            ok = true;

            if (_HasMemoFields())
            {
                // This open function is called from within the FPT file creation
                // in the superclass. This is really nessesary, because in this
                // case, the superclass has already created the file before calling
                // out to us, whereas the open memo call is done AFTER the original
                // open has completed to correct for RDD manager garbage.
                //
                // Because of this, we need to construct the ivar stuff and initialize
                // the memobt object. We don't need to do the "create" call.

                ok = _InitIvars();

                memoBlockSize = (UInt16)RDDBase.RT_MemoBlockSize;

                // Signature byte written into the table header when a memo file is set up.
                m_header.Signature = 0xF5;

                String memoExt = RDDBase.RT_MemoExt ?? MEMOEXT;
                // The memo file shares the table's name with its extension replaced. For example,
                // "cust.dbf" becomes "cust.FPT" when RT_MemoExt is null.
                m_memoName = System.IO.Path.ChangeExtension(lpdboi.sName, memoExt);
            }
            else
            {
                return ok;
            }

            // A relative memo name is resolved with Path.Combine against RT_Default when that is
            // set. Otherwise Path.GetFullPath resolves it against the current directory.
            if (!System.IO.Path.IsPathRooted(m_memoName))
            {
                if (String.IsNullOrEmpty(RDDBase.RT_Default))
                {
                    m_memoName = System.IO.Path.GetFullPath(m_memoName);
                }
                else
                {
                    m_memoName = System.IO.Path.Combine(RDDBase.RT_Default, m_memoName);
                }
            }

            // The memo file is opened only when Create left no FlexFile error. The result of Open
            // then replaces the result of Create.
            ok = m_flexarea.Create(m_memoName, memoBlockSize);
            if (!m_flexarea.IsError)
            {
                m_dbt = _OpenFile(ref m_memoName);
                ok = m_flexarea.Open(m_dbt, m_memoName, lpdboi.sAlias, lpdboi.fReadOnly, lpdboi.fShared);
            }
            else
            {
                _RDDErrorRetry(m_flexarea);
                ok = false;
            }

            // On failure the memo stream is closed and the memo name cleared, so no half-opened
            // memo file stays attached.
            if (ok == false)
            {
                if (m_dbt != null)
                {
                    m_dbt.Close();
                    m_dbt = null;
                }
                m_memoName = null;
            }
            return ok;
        }

        /// <summary>
        /// Sets the field extent to 1 and adds one logical field named NOFIELDS, one byte wide with
        /// no decimals.
        /// </summary>
        private void SetupFields()
        {
            SetFieldExtent(1);

            DBFFIELD field = default(DBFFIELD);
            field.fieldName      = "NOFIELDS";
            field.fieldLength      = 1;
            field.fieldType      = DBFFIELD.FieldType.Logical;
            field.fieldAlias     = field.fieldName;
            field.fieldDecimals    = 0;
            AddField(ref field);
        }

        /// <summary>
        /// Writes a memo field's data to a file in the mode set through DBI_MEMOEXT. A reference
        /// whose BlockNumber is 0 writes nothing and still returns true. Non-memo fields go to the
        /// base, and on any failure a pending FlexFile error is reported.
        /// </summary>
        public override bool GetValueFile(
            UInt32      uiIndex,
            String      lpbFile)
        {
            bool    ok = true;

            // Check if this is a field we are interested in.
            if (_IsMemoField(uiIndex))
            {
                // Requested field is a memo field.
                DBFMemoInfo memoinfo = new DBFMemoInfo();

                ok = _GetMemoBlockNumber(uiIndex, memoinfo);
                if (ok && memoinfo.BlockNumber > 0)
                {
                    ok = _ExportFile(memoinfo, lpbFile, m_wExportMode);
                }
            }
            else
            {
                // Could be numeric memo file pointer, so let it go to base.
                ok = base.GetValueFile(uiIndex, lpbFile);
            }

            if (!ok && m_flexarea != null)
            {
                _RDDError(m_flexarea);
            }

            return ok;
        }

        /// <summary>
        /// Opens the memo file of an existing table that has memo fields. The file is named after
        /// the table file with the memo extension, and it is opened with the table's alias,
        /// read-only and shared settings. An exception while opening is recorded as an open error
        /// and returns false. A table without memo fields returns true and opens nothing.
        /// </summary>
        public override bool OpenMemFile(String fileName)
        {
            bool    ok = true;

            if (_HasMemoFields())
            {
                // The per-field arrays must exist before any memo access. The result of _InitIvars
                // is not checked here.
                _InitIvars();
                // Memo file exists.
                m_fDbt = true;

                String memoExt = RDDBase.RT_MemoExt ?? MEMOEXT;
                m_memoName = System.IO.Path.ChangeExtension(m_dbfName, memoExt);
                try
                {
                    m_dbt = _OpenFile(ref m_memoName);
                    ok = m_flexarea.Open(m_dbt, m_memoName, m_alias, m_fReadOnly, m_fShared);
                }
                catch (Exception e)
                {
                    m_flexarea.Error(FLEX_ERR.FLS_ERR_FOXOPEN,
                        FLEXAPI_ERR.FLFERR_CREATE_FILE_017,
                        FLEXAPI_ERR.FLFERR_CREATE_043, e);
                    ok = false;
                }
            }

            return ok;
        }

        /// <summary>
        /// Replaces a memo field's data with the contents of a file, using the same lock,
        /// fresh-block and pending-delete steps as PutValue. Unlike PutValue, it does not reset the
        /// FlexFile error first and does not report a failed immediate delete.
        /// </summary>
        public override bool PutValueFile(
            UInt32      uiField,
            String      lpbFile)
        {
            bool    ok;

            UInt32  ulBlock = 0;

            ok = false;

            // Check if this is a field we are interested in.
            if (_IsMemoField(uiField))
            {
                // Requested field is a memo field.
                DBFMemoInfo memoinfo = new DBFMemoInfo();

                if (m_fEof == false)
                {
                    do
                    {
                        if (m_flexarea.LockIfShared)
                        {
                            ok = _GetMemoBlockNumber(uiField, memoinfo);
                            if (ok)
                            {
                                ok = GoHot();
                                if (ok)
                                {
                                    // The file's bytes are stored in a new block, whose number
                                    // comes back in ulBlock.
                                    ok = _ImportFile(lpbFile, ref ulBlock);
                                    if (ok)
                                    {
                                        ok = _PutMemoBlockNumber(uiField, ulBlock);
                                        if (ok && !memoinfo.NoData)
                                        {
                                            if (m_bPendingDeletes[uiField] == false)
                                            {
                                                m_PendingDeleteInfo[uiField] = memoinfo;
                                                m_bPendingDeletes[uiField] = true;
                                            }
                                            else
                                            {
                                                // Error ignored until rewrite record update.
                                                m_flexarea.Delete(memoinfo);
                                            }
                                        }
                                    }
                                }
                            }
                            // The lock is released after every locked attempt, whatever its
                            // outcome.
                            m_flexarea.UnLockIfShared();
                            break;
                        }
                        else
                        {
                            if (false == _RDDErrorRetry(m_flexarea))
                            {
                                break;
                            }
                        }
                    } while (ok == false);
                }
            }
            else
            {
                // Could be numeric memo file pointer, so let it go to base.
                ok = base.PutValueFile(uiField, lpbFile);
            }

            return ok;
        }
        #region PROPERTIES
        /// <summary>
        /// Lets TransRec, running on a source workarea, reach the destination's memo area and
        /// shadow field types.
        /// </summary>
        internal FlexArea flexArea { get { return m_flexarea; } }

        internal DBFFIELD.FieldType[] fieldTypes { get { return m_FieldTypes; } }
        #endregion PROPERTIES
        #region PRIVATE_METHODS

        /// <summary>
        /// Scans the declared types in m_fields rather than the shadow array, because it runs
        /// before _InitIvars creates that array.
        /// </summary>
        private bool _HasMemoFields()
        {
            for (UInt32 i = 0; i < m_uiFieldCount; i++)
            {
                if (m_fields[i].fieldType == DBFFIELD.FieldType.Memo)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the block reference stored in the record for a memo field into memoinfo. The field
        /// is relabelled Character so base.GetValue returns its text, and the raw record bytes are
        /// then classified. Only spaces means no data, digits and spaces mean a numeric block
        /// number, and any other byte means a FlexFile binary reference. Returns false for a
        /// non-memo field, or when the base read fails, in which case memoinfo is set to no data.
        /// </summary>
        private bool _GetMemoBlockNumber(
            UInt32      uiField,
            DBFMemoInfo memoinfo)
        {
            bool        ok;
            byte[]      caldata;    // Actually an array of ASCII numbers.
            int         j;
            bool        fAllBlanks;
            Object      olddata = null;  // Numeric data.

            if (!_IsMemoField(uiField))
            {
                return false;
            }

            // Only the outermost nested call relabels the field. The counter stops an inner call
            // from restoring the type too early.
            if (m_uipMemoFakeCounters[uiField] == 0)
            {
                m_fields[uiField].fieldType = DBFFIELD.FieldType.Character;
            }
            ++m_uipMemoFakeCounters[uiField];

            // The digits are read as ASCII rather than ANSI, and the global setting is restored
            // right after the base read.
            bool oldAnsi = RDDBase.RT_Ansi;
            RDDBase.RT_Ansi = false;                // Convert as ASCII, not Ansi.

            // The base read may change m_fBuffValid, so the previous value is put back.
            bool oldFlag = m_fBuffValid;
            ok = base.GetValue(uiField, ref olddata);
            m_fBuffValid = oldFlag;

            RDDBase.RT_Ansi = oldAnsi;

            if (ok == true)
            {
                String  pOldData;
                UInt32  wBufLen     = m_fields[uiField].fieldLength;
                UInt32  wBufOffset  = m_fieldOffsets[uiField];
                bool    fFoxpro     = true;

                pOldData = olddata.ToString();

                // Copy the data to the new destination, which should be zero'ed.
                caldata = new byte[wBufLen];

                // The raw bytes are taken from the record buffer at the field's offset, not from
                // the converted value.
                Array.Copy(m_lpbBuffer, wBufOffset, caldata, 0, wBufLen);

                // If the fields are all blanks, this is an empty field.

                fAllBlanks = false;
                // The loop stops at the first byte that is neither a digit nor a space, and
                // fAllBlanks is then set true. Examples for a 10-byte field: "        42" gives
                // block 42, ten spaces give no data, and any byte outside '0'-'9' and ' ' gives a
                // Flex2MemoField built from all 10 bytes.
                for (j = 0; j < wBufLen; j++)
                {
                    if (caldata[j] >= '0' && caldata[j] <= '9')
                    {
                        fFoxpro = false;
                    }
                    else if (caldata[j] != ' ')
                    {
                        fAllBlanks = true;
                        break;
                    }
                }

                if (fAllBlanks)
                {
                    // Presumably, we have a flexfile array here.
                    memoinfo.Set(new Flex2MemoField(caldata));
                }
                else
                {
                    // The number is converted from the text the base returned, not from the raw
                    // bytes.
                    if (fFoxpro == false)
                    {
                        // Convert to proper numeric representation.
                        memoinfo.Set(System.Convert.ToUInt32(pOldData));
                    }
                    else
                    {
                        // Empty block reference.
                        memoinfo.SetNoData();
                    }
                }
            }
            else
            {
                // Empty block reference
                memoinfo.SetNoData();
            }

            // Memo is restored only when the outermost call unwinds.
            --m_uipMemoFakeCounters[uiField];
            if (m_uipMemoFakeCounters[uiField] == 0)
            {
                m_fields[uiField].fieldType = DBFFIELD.FieldType.Memo;
            }

            return ok;
        }

        /// <summary>
        /// Writes a block number into the record's memo field. The field is relabelled Numeric so
        /// base.PutValue accepts an int, using the same nesting counter as _GetMemoBlockNumber.
        /// Returns false for a non-memo field and the base's result otherwise.
        /// </summary>
        private bool _PutMemoBlockNumber(
            UInt32 uiField,
            UInt32 uiBlock)
        {
            if (!_IsMemoField(uiField))
            {
                return false;
            }

            if (m_uipMemoFakeCounters[uiField] == 0)
            {
                m_fields[uiField].fieldType = DBFFIELD.FieldType.Numeric;
            }
            ++m_uipMemoFakeCounters[uiField];

            bool ok;
            int  block = (int)uiBlock;

            ok = base.PutValue(uiField, block);

            --m_uipMemoFakeCounters[uiField];
            if (m_uipMemoFakeCounters[uiField] == 0)
            {
                m_fields[uiField].fieldType = DBFFIELD.FieldType.Memo;
            }

            return ok;

        }

        /// <summary>
        /// Uses the shadow types, so a field under a temporary relabel still counts as memo. With
        /// no shadow array, meaning no memo state was set up, every field counts as non-memo.
        /// </summary>
        private bool _IsMemoField(UInt32 uiField)
        {
            return (((m_FieldTypes == null) || (m_FieldTypes[uiField] != DBFFIELD.FieldType.Memo)) ? false : true);
        }

        /// <summary>
        /// Reads memo data through the memo area and decodes it with the table's encoding. A
        /// successful read with no data gives an empty string. A failed read sets lpitm to null and
        /// returns false. lStart and wLength are passed through unchanged, and GetValue passes 0
        /// for both.
        /// </summary>
        private bool _VOGetMemoData(
            DBFMemoInfo memoinfo,
            long        lStart,
            UInt32      wLength,
            ref object  lpitm)
        {
            Byte[]  actuals = null;  // ANSI characters.
            bool    ok;
            String  memodata = null;  // Returned string.
            UInt32  length;
            object  newdata = null;   // Raw data from the memo.

            ok = m_flexarea.FlexGetMemoData(memoinfo, ref newdata, lStart, wLength);
            if (ok == true)
            {
                if (newdata != null)
                {
                    // The memo area returns the data as a byte array, which is decoded in full.
                    actuals = (Byte[])newdata;
                    length = (UInt32)actuals.Length;
                    memodata = m_encoding.GetString(actuals, 0, (int)length);
                }
                else
                {
                    memodata = "";
                }
            }

            lpitm = memodata;

            return ok;
        }

        /// <summary>
        /// Wraps a raw block number in a DBFMemoInfo. PutValue passes 0 here and gets the written
        /// block's number back in ulpNewBlockNumber.
        /// </summary>
        private void _VOPutMemoData(
            object      itmData,
            UInt32      ulBlockNo,
            ref UInt32  ulpNewBlockNumber,
            COMPTYPE    compType,
            bool        bAppend)
        {
            DBFMemoInfo dbfMemoInfo = new DBFMemoInfo(ulBlockNo);

            _VOPutMemoData(itmData, dbfMemoInfo, ref ulpNewBlockNumber, compType, bAppend);
        }

        /// <summary>
        /// Hands the data to FlexPutMemoData. Nothing is returned, so callers check the memo area's
        /// IsError afterwards.
        /// </summary>
        private void _VOPutMemoData(
                object      itmData,
                DBFMemoInfo memoInfo,
                ref UInt32  ulpNewBlockNumber,
                COMPTYPE    compType,
                bool        bAppend)
        {
            // Convert from unicode to ANSI.
            if (System.Type.GetTypeCode(itmData.GetType()) == TypeCode.String)
            {
                // The buffer is sized to the length of the text in m_encoding. Non-string data
                // goes to FlexPutMemoData as it is.
                String lpString = (String)itmData;
                Int32 srcLength = lpString.Length;
                // Sizing the buffer with GetByteCount covers encodings where one character takes
                // more than one byte.
                byte[] lpDest = new Byte[m_encoding.GetByteCount(lpString)];
                m_encoding.GetBytes(lpString, 0, srcLength, lpDest, 0);
                m_flexarea.FlexPutMemoData(lpDest,
                    memoInfo, ref ulpNewBlockNumber, compType, bAppend);
            }
            else
                m_flexarea.FlexPutMemoData(itmData,
                    memoInfo, ref ulpNewBlockNumber, compType, bAppend);
        }

        /// <summary>
        /// Reports a pending FlexFile error, passing true and the memo file name to ReportError.
        /// Does nothing when no error is set.
        /// </summary>
        private void _RDDError(FlexArea pFlexArea)
        {
            if (pFlexArea != null)
            {
                FlexAPIError flexError = pFlexArea.FlexError;
                if (flexError.IsError)
                {
                    flexError.ReportError(true, m_memoName);
                }
            }
        }

        /// <summary>
        /// Reports a pending FlexFile error, passing false to ReportError. It then returns false in
        /// every case, so the retry loops that depend on it never repeat.
        /// </summary>
        private bool _RDDErrorRetry(FlexArea pFlexArea)
        {
            bool ok = true;
            if (pFlexArea != null)
            {
                FlexAPIError flexError = pFlexArea.FlexError;
                if (flexError.IsError)
                {
                    flexError.ReportError(false, m_memoName);
                }
                ok = false; // Retry
            }
            else
            {
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// lpitmValue must hold a boxed UInt32 block number, and it is replaced by a one-character
        /// code. The codes are 'C' for text, 'A' for blob or UDT, 'O' for general, 'U' for a
        /// version number, '?' for FPT_TOTBLOB, and 'E' for none and any other type. Always returns
        /// true.
        /// </summary>
        private bool _BlobDirectType(
            FlexArea    lpFlexArea,
            ref Object  lpitmValue)
        {
            Char cType;
            FPT_DATATYPES wType;

            wType = lpFlexArea.GetDataType((UInt32)lpitmValue);
            switch (wType)
            {
            case FPT_DATATYPES.FPT_NONE:
                cType = 'E';
                break;
            case FPT_DATATYPES.FPT_MEMO:
            case FPT_DATATYPES.FPT_OLE_OVL:
            case FPT_DATATYPES.FPT_PICTURE:
            default:
                cType = 'E';
                break;
            case FPT_DATATYPES.FPT_TEXT:
            case FPT_DATATYPES.FPT_TEXT_92:
            case FPT_DATATYPES.FPT_TEXT_OVL:
            case FPT_DATATYPES.FPT_BLOB_OVL:
                cType = 'C';
                break;
            case FPT_DATATYPES.FPT_UDT:
            case FPT_DATATYPES.FPT_BLOB:
                cType = 'A';
                break;
            case FPT_DATATYPES.FPT_GEN:
            case FPT_DATATYPES.FPT_GEN_OVL:
                cType = 'O';
                break;
            case FPT_DATATYPES.FPT_VERSNUM:
                cType = 'U';
                break;
            case FPT_DATATYPES.FPT_TOTBLOB:
                cType = '?';
                break;
            }
            lpitmValue = cType;
            return true;
        }

        /// <summary>
        /// Replaces a boxed UInt32 block number with the data length of that block. Always returns
        /// true.
        /// </summary>
        private bool _BlobDirectLen(
            FlexArea    lpFlexArea,
            ref Object  lpitmValue)
        {
            UInt32          ulBlock;
            ulBlock = (UInt32)lpitmValue;
            lpitmValue = lpFlexArea.GetDataLen(ulBlock);
            return true;
        }

        /// <summary>
        /// lpitmValue holds an existing block and a file name, and is replaced by the new block
        /// number. An empty name returns true with block 0. When the import succeeds and a nonzero
        /// existing block was given, that block is freed.
        /// </summary>
        private bool _BlobDirectImport(FlexArea lpFlexArea, ref Object lpitmValue)
        {
            UInt32              ulNewBlock;
            Int32               iFile;
            String              lpbFile;
            bool                ok = false;
            Object[]            apArguments;

            try
            {
                apArguments = (Object[])lpitmValue;
                iFile = (Int32)apArguments[0];
                lpbFile = (String)apArguments[1];
                ulNewBlock = 0;

                ok = true;
                if (!String.IsNullOrEmpty(lpbFile))
                {
                    ok = _ImportFile(lpbFile, ref ulNewBlock);
                    if (ok == true && iFile != 0)
                    {
                        m_flexarea.Delete((UInt32)iFile);
                    }
                }

                lpitmValue = ulNewBlock;
                return ok;
            }
            catch (Exception e)
            {
                m_flexarea.Error(FLEX_ERR.FLS_ERR_FOXOPEN,
                                 FLEXAPI_ERR.FLFERR_CREATE_FILE_017,
                                 FLEXAPI_ERR.FLFERR_CREATE_043, e);
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// lpitmValue holds a boxed Int32 block, a file name and an export mode, and it is replaced
        /// by the bool result. An empty name, or a mode other than DBI_TABLEEXT or DBI_FULLPATH,
        /// records an unsupported-export error and returns false without touching any file.
        /// </summary>
        private bool _BlobDirectExport(FlexArea lpFlexArea, ref Object lpitmValue)
        {
            bool                    ok = false;
            Object[]                apArguments;
            Int32                   iFile;
            String                  lpbFile;
            DBInfo              wExportMode;

            try
            {
                apArguments = (Object[])lpitmValue;
                iFile = (Int32)apArguments[0];
                lpbFile = (String)apArguments[1];
                wExportMode = (DBInfo)(int)apArguments[2];

                if (String.IsNullOrEmpty(lpbFile) ||
                    ((wExportMode != DBInfo.DBI_TABLEEXT) && (wExportMode != DBInfo.DBI_FULLPATH)))
                {
                    m_flexarea.Error(FLEX_ERR.FLS_ERR_FIELDSPEC,
                                     FLEXAPI_ERR.FLFERR_UNSUPPORTED,
                                     FLEXAPI_ERR.FLFERR_EXPORT_041);
                }
                else
                {
                    DBFMemoInfo memoinfo = new DBFMemoInfo((UInt32)iFile);
                    ok = _ExportFile(memoinfo, lpbFile, wExportMode);
                }
            }
            catch (Exception e)
            {
                m_flexarea.Error(FLEX_ERR.FLS_ERR_FOXOPEN,
                                    FLEXAPI_ERR.FLFERR_CREATE_FILE_017,
                                    FLEXAPI_ERR.FLFERR_CREATE_043, e);
                ok = false;
            }

            lpitmValue = ok;
            return ok;
        }

        /// <summary>
        /// lpitmValue holds a block, a start and a length, each a boxed Int32, and it is replaced
        /// by the decoded text, or by null if the read fails. A wrong argument shape records an
        /// error and leaves lpitmValue as it was.
        /// </summary>
        private bool _BlobDirectGet(FlexArea lpFlexArea, ref Object lpitmValue)
        {
            Object[]                apArguments;
            UInt32                  ulBlock;
            UInt32                  ulStart;
            UInt32                  ulLength;
            bool                    ok = true;

            try
            {
                apArguments = (Object[])lpitmValue;
                ulBlock     = (UInt32)(Int32)apArguments[0];
                ulStart     = (UInt32)(Int32)apArguments[1];
                ulLength    = (UInt32)(Int32)apArguments[2];

                DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlock);
                ok = _VOGetMemoData(memoinfo, ulStart, ulLength, ref lpitmValue);
                _RDDErrorRetry(m_flexarea);
            }
            catch (Exception e)
            {
                m_flexarea.Error(FLEX_ERR.FLS_ERR_FOXOPEN,
                                 FLEXAPI_ERR.FLFERR_CREATE_FILE_017,
                                 FLEXAPI_ERR.FLFERR_CREATE_043, e);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// lpitmValue holds a boxed Int32 block number and the data. The data is written with that
        /// block given as the existing one, and lpitmValue becomes the new block number, which the
        /// caller must store. The result is false when the memo area reports an error after the
        /// write.
        /// </summary>
        private bool _BlobDirectPut(FlexArea lpFlexArea, ref Object lpitmValue)
        {
            Object[]                apArguments;
            Object                  oData;
            Int32                   iBlock;
            UInt32                  ulNewBlock = 0;
            bool                    ok = true;

            try
            {
                apArguments = (Object[])lpitmValue;
                iBlock = (Int32)apArguments[0];
                oData  = apArguments[1];

                _VOPutMemoData(oData,
                               (UInt32)iBlock,
                               ref ulNewBlock,
                               m_flexarea.CompMode,
                               false);
                ok = !m_flexarea.IsError;
                _RDDErrorRetry(m_flexarea);
                lpitmValue = ulNewBlock;
            }
            catch (Exception e)
            {
                m_flexarea.Error(FLEX_ERR.FLS_ERR_FOXOPEN,
                                    FLEXAPI_ERR.FLFERR_OUT_OF_MEMORY_020,
                                    FLEXAPI_ERR.FLFERR_OUT_OF_MEMORY_020,
                                    e);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Reads the memo area's root block as text. A root of 0 gives null and still returns true.
        /// </summary>
        private bool _BlobRootGet(FlexArea lpFlexArea, ref Object lpitmValue)
        {
            UInt32          ulBlock;
            bool            ok = true;

            ulBlock = lpFlexArea.Root;
            if (ulBlock == 0)
            {
                lpitmValue = null;
            }
            else
            {
                DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlock);
                ok = _VOGetMemoData(memoinfo, 0, 0, ref lpitmValue);
            }

            _RDDError(lpFlexArea);

            return ok;
        }

        /// <summary>
        /// Writes lpitmValue with the current root given as the existing block, makes the resulting
        /// block the new root, and replaces lpitmValue with the bool result. The write loop runs
        /// once, because _RDDErrorRetry always returns false.
        /// </summary>
        private bool _BlobRootPut(FlexArea lpFlexArea, ref Object lpitmValue)
        {
            UInt32  ulBlock = 0;
            bool    ok = true;

            try
            {
                ok = true;
                do
                {
                    _VOPutMemoData(lpitmValue,
                                    lpFlexArea.Root,
                                    ref ulBlock,
                                    lpFlexArea.CompMode,
                                    false);
                    ok = !m_flexarea.IsError;
                }
                while (_RDDErrorRetry(flexArea) && !ok);

                if (ok)
                {
                    // RootPut records the new block as the root. A failure is reported here.
                    ok = lpFlexArea.RootPut(ulBlock);
                    if (!ok)
                    {
                        _RDDError(flexArea);
                    }
                }

                lpitmValue = ok;
            }
            catch (Exception e)
            {
                lpFlexArea.Error(FLEX_ERR.FLS_ERR_DBTWRITE,
                                    FLEXAPI_ERR.FLFERR_OUT_OF_MEMORY_020,
                                    FLEXAPI_ERR.FLFERR_OUT_OF_MEMORY_020,
                                    e);
            }

            return ok;
        }

        /// <summary>
        /// Returns the memo area's root lock result through lpitmValue. The method itself always
        /// returns true.
        /// </summary>
        private bool _BlobRootLock(ref bool lpitmValue)
        {
            lpitmValue = m_flexarea.RootLock();
            return true;
        }

        /// <summary>
        /// Unlocks the root and always reports true.
        /// </summary>
        private bool _BlobRootUnlock(ref bool lpitmValue)
        {
            m_flexarea.RootUnlock();
            lpitmValue = true;
            return true;
        }

        /// <summary>
        /// Called by FlexArea.PutData with the number of bytes to supply, which it copies from the
        /// input file to the memo area in chunks of up to FILE_XFER_BUFFERSIZE. A 10000-byte file
        /// goes as 4096, 4096 and 1808 bytes. A short read or a failed write records an error on
        /// the memo area and returns false.
        /// </summary>
        private static bool ImportFileCallback(FlexArea DestArea,
                                        UInt32 ulDataLength,
                                        Object lpUserData)
        {
            Byte[]      lpBuffer;
            UInt32      ulBytesRead;
            FileStream  hFile;
            bool        ok = true;
            ImportFilePassThru pPass = (ImportFilePassThru)lpUserData;

            ok = true;
            hFile = pPass.hInputFile;

            lpBuffer = new Byte[FILE_XFER_BUFFERSIZE];
            if (!((lpBuffer != null)))
            {
                DestArea.Error(FLEX_ERR.FLS_ERR_MEMOREAD,
                               FLEXAPI_ERR.FLFERR_OUT_OF_MEMORY,
                               FLEXAPI_ERR.FLFERR_OS_052);
                ok = false;
            }
            else
            {
                while (ulDataLength > 0)
                {
                    ulBytesRead = FILE_XFER_BUFFERSIZE;
                    if (ulDataLength < ulBytesRead)
                    {
                        ulBytesRead = ulDataLength;
                    }
                    // A read that returns fewer bytes than asked, including reaching end of file
                    // before ulDataLength is used up, counts as a read error.
                    if (hFile.Read(lpBuffer, 0, (Int32)ulBytesRead) == ulBytesRead)
                    {
                        if (DestArea.Write(lpBuffer, ulBytesRead))
                        {
                            ulDataLength -= ulBytesRead;
                        }
                        else
                        {
                            DestArea.Error(FLEX_ERR.FLS_ERR_DBTWRITE,
                                           FLEXAPI_ERR.FLFERR_WRITE_FILE_026,
                                           FLEXAPI_ERR.FLFERR_OS_052);
                            ok = false;
                            break;
                        }
                    }
                    else
                    {
                        DestArea.Error(FLEX_ERR.FLS_ERR_DBTREAD,
                                       FLEXAPI_ERR.FLFERR_READ_FILE_023,
                                       FLEXAPI_ERR.FLFERR_OS_052);
                        ok = false;
                        break;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Stores a whole file as a new memo block and returns its number in lpdwBlockNumber. The
        /// stream is opened through _OpenFile, which may change lpbFile. Its length goes to PutData
        /// together with ImportFileCallback, which then supplies the bytes. A returned block number
        /// of 0 is treated as failure, and exceptions are recorded as an open error.
        /// </summary>
        private bool _ImportFile(
            String  lpbFile,
            ref UInt32 lpdwBlockNumber)
        {
            bool ok = true;

            ok = true;
            try
            {
                UInt32  ulFileLength;
                FileStream  hInputFile;
                ImportFilePassThru  pPass;

                hInputFile = _OpenFile(ref lpbFile);

                pPass = new ImportFilePassThru();
                pPass.lpa = this;
                pPass.hInputFile = hInputFile;
                pPass.lpszFileName = lpbFile;

                ulFileLength = (UInt32)hInputFile.Length;
                DBFMemoInfo dbfMemoInfo = new DBFMemoInfo(0);
                FPT_DATATYPES datatype;

                // Files larger than 64K are stored as overflow blobs, smaller ones as text.
                if (ulFileLength > UInt16.MaxValue)
                {
                    // Example: 70000 bytes exceeds UInt16.MaxValue (65535), so the data is tagged
                    // FPT_BLOB_OVL, while 2000 bytes would be tagged FPT_TEXT.
                    datatype = FPT_DATATYPES.FPT_BLOB_OVL;
                }
                else
                {
                    datatype = FPT_DATATYPES.FPT_TEXT;    // Assume ANSI.
                }

                // The new block number is PutData's return value. dbfMemoInfo, with block 0, is
                // passed as the existing reference.
                lpdwBlockNumber = m_flexarea.PutData(ulFileLength,
                                    datatype,
                                    dbfMemoInfo,
                                    new FlexArea.PUTDATAPROC(ImportFileCallback),
                                    pPass,
                                    false);
                // The stream is closed once PutData returns, whether or not a block was written.
                hInputFile.Close();

                if ((lpdwBlockNumber) == 0)
                {
                    _RDDError(m_flexarea);
                    ok = false;
                }
            }
            catch (Exception e)
            {
                m_flexarea.Error(FLEX_ERR.FLS_ERR_FOXOPEN,
                                    FLEXAPI_ERR.FLFERR_OPEN_015,
                                    FLEXAPI_ERR.FLFERR_OPEN_039,
                                    e);
                _RDDError(m_flexarea);
                ok = false;
            }


            return ok;
        }

        /// <summary>
        /// Called by FlexArea.GetData with the data length. It reads the data from the memo area in
        /// chunks of up to FILE_XFER_BUFFERSIZE and writes each chunk to the output file. A failed
        /// memo read or file write records an error on the memo area and returns false.
        /// </summary>
        private static bool ExportFileCallback(FlexArea SrcArea,
                                        UInt32 ulDataLength,
                                        FPT_DATATYPES type,
                                        Object lpUserData)
        {
            Byte[]              lpBuffer;
            UInt32              ulBytesWritten;
            FileStream          hFile;
            bool                ok = true;
            ExportFilePassThru  pPass = (ExportFilePassThru)lpUserData;

            ok = true;
            hFile = pPass.hOutputFile;

            lpBuffer = new Byte[FILE_XFER_BUFFERSIZE];
            while (ulDataLength > 0)
            {
                ulBytesWritten = FILE_XFER_BUFFERSIZE;
                if (ulDataLength < ulBytesWritten)
                {
                    ulBytesWritten = ulDataLength;
                }
                if (SrcArea.Read(lpBuffer, ulBytesWritten))
                {
                    try
                    {
                        hFile.Write(lpBuffer, 0, (Int32)ulBytesWritten);
                        ok = true;
                    }
                    catch (Exception e)
                    {
                        ok = false;
                        SrcArea.Error(FLEX_ERR.FLS_ERR_DBTWRITE,
                                       FLEXAPI_ERR.FLFERR_WRITE_FILE_026,
                                       FLEXAPI_ERR.FLFERR_WRITE_048,
                                       e);
                    }
                    if (ok)
                    {
                        ulDataLength -= ulBytesWritten;
                    }
                    else
                    {
                        ok = false;
                        break;
                    }
                }
                else
                {
                    SrcArea.Error(FLEX_ERR.FLS_ERR_DBTREAD,
                                   FLEXAPI_ERR.FLFERR_READ_FILE_023,
                                   FLEXAPI_ERR.FLFERR_WRITE_048);
                    ok = false;
                    break;
                }
            }

            return ok;
        }

        /// <summary>
        /// Writes one memo block's data to a file. In DBI_TABLEEXT mode an existing file is opened
        /// through _OpenFile and appended to, and a missing one is created. Every other mode
        /// creates the file, truncating any existing one. The data arrives through GetData and
        /// ExportFileCallback, and the stream is closed afterwards.
        /// </summary>
        private bool _ExportFile(
            DBFMemoInfo memoinfo,
            String       lpbFile,
            DBInfo       wExportMode)
        {
            bool                ok = true;
            ExportFilePassThru  pPass;
            FileStream          hOutputFile;
            // Error code reported when no stream was obtained. The branches below replace it with
            // a more specific code.
            FLEXAPI_ERR         errCode = FLEXAPI_ERR.FLFERR_IO_BASE;

            ok = true;
            if (wExportMode == DBInfo.DBI_TABLEEXT)
            {
                if (System.IO.File.Exists(lpbFile))
                {
                    hOutputFile = _OpenFile(ref lpbFile);
                    if (hOutputFile != null)
                    {
                        // Positions the stream at the end, so the memo data goes after the file's
                        // existing contents.
                        hOutputFile.Seek(0, SeekOrigin.End);
                    }
                    else
                    {
                        errCode = FLEXAPI_ERR.FLFERR_OPEN_015;
                    }
                }
                else
                {
                    hOutputFile = new FileStream(lpbFile,
                                            FileMode.Create,
                                            FileAccess.ReadWrite,
                                            FileShare.None,
                                            FILE_XFER_BUFFERSIZE,
                                            FileOptions.RandomAccess);
                    if (hOutputFile == null)
                    {
                        errCode = FLEXAPI_ERR.FLFERR_CREATE_038;
                    }
                }
            }
            else
            {
                hOutputFile = new FileStream(lpbFile,
                                            FileMode.Create,
                                            FileAccess.ReadWrite,
                                            FileShare.None,
                                            FILE_XFER_BUFFERSIZE,
                                            FileOptions.RandomAccess);
                if (hOutputFile == null)
                {
                    errCode = FLEXAPI_ERR.FLFERR_CREATE_038;
                }
            }

            if (hOutputFile == null)
            {
                m_flexarea.Error(FLEX_ERR.FLS_ERR_FOXOPEN,
                                 errCode,
                                 FLEXAPI_ERR.FLFERR_OPEN_040);
                _RDDError(m_flexarea);
                ok = false;
            }
            else
            {
                pPass = new ExportFilePassThru();
                pPass.lpa = this;
                pPass.hOutputFile = hOutputFile;
                pPass.lpszOutputFilename = lpbFile;

                // GetData drives ExportFileCallback, which receives pPass to reach the output
                // stream.
                if (!m_flexarea.GetData(memoinfo,
                                        new FlexArea.GETDATAPROC(ExportFileCallback),
                                        pPass))
                {
                    _RDDError(m_flexarea);
                    ok = false;
                }

                hOutputFile.Close();
            }

            return ok;
        }
        #endregion PRIVATE_METHODS
        #endregion PRIVATES
    }
}
