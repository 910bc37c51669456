/*
 * Adds memo (blob) storage to the DBF table driver it derives from. Memo data lives in a separate
 * file managed by a FlexFile.FlexArea, and each memo field in the DBF record holds only a block
 * reference. Memo fields are recognised from a snapshot of field types taken when the memo file is
 * created or opened. Reads and writes on them go through _GetMemoBlockNumber and
 * _PutMemoBlockNumber, which briefly retype the field so the base driver reads the reference as
 * text or writes it as a number. A write stores the value in the FlexArea, records the returned
 * block number, and queues the previous block for deletion until GoCold or CloseMemFile. Trans and
 * TransRec copy memo blocks between two tables of this driver, and Info exposes block-level get,
 * put, import, export and root-block operations.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;

namespace LansaLin{
/// <summary>
/// General interface to a DBT that uses our FlexFile layer
/// </summary>
public class DBFMEMO : DBFNTX
{
    /// <summary>
    /// Default memo file extension, used when RDDBase.RT_MemoExt is null and when the FlexArea
    /// reports no file name.
    /// </summary>
    const string MEMOEXT = ".DBV";
    /// <summary>
    /// Driver name returned by SysName; Trans compares a destination's SysName to this value before
    /// casting the destination to DBFMEMO.
    /// </summary>
    const string RDDNAME = "DBFMEMO";

    /// <summary>
    /// Chunk size for the import and export callbacks, and the buffer size given to FileStreams
    /// created for export.
    /// </summary>
    const int   FILE_XFER_BUFFERSIZE = 4096;

    /// <summary>
    /// Stays null until CreateMemFile or OpenMemFile finds at least one memo field, so many members
    /// test it before touching the memo file.
    /// </summary>
    private FlexFile.FlexArea m_flexarea = null;
    /// <summary>
    /// Starts at 0, which is neither export mode; _ExportFile sends every mode other than lossy, 0
    /// included, down its create-or-truncate branch.
    /// </summary>
    private DBInfo m_wExportMode;

    /// <summary>
    /// Snapshot of each field's declared type, taken by _InitIvars. _IsMemoField reads this array
    /// and not m_fields, because m_fields[i].fieldType is rewritten temporarily while a block
    /// reference is read or written.
    /// </summary>
    private DBFFIELD.FieldType [] m_FieldTypes = null;
    /// <summary>
    /// Per-field nesting depth of the temporary retyping in _GetMemoBlockNumber and
    /// _PutMemoBlockNumber; the declared type is switched only when the depth moves between 0 and
    /// 1.
    /// </summary>
    private uint []           m_uipMemoFakeCounters = null;
    /// <summary>
    /// Per-field flag set when a write has replaced a block that still has to be freed; GoCold and
    /// CloseMemFile clear it after deleting the block held in m_PendingDeleteInfo.
    /// </summary>
    private bool []           m_bPendingDeletes = null;
    /// <summary>
    /// The replaced block for each field whose m_bPendingDeletes flag is set.
    /// </summary>
    private FlexFile.DBFMemoInfo [] m_PendingDeleteInfo = null;
    /// <summary>
    /// Memo-to-memo transfer items split out of a Trans call so TransRec can copy their blobs;
    /// Trans replaces it with an empty instance once the base transfer finishes.
    /// </summary>
    private DBTRANSINFO       m_Flextri = null;
    private string            m_szDrivername;
    private bool m_disposed;

    /// <summary>
    /// Only sets scalar defaults; the memo arrays and FlexArea are built later by _InitIvars, so
    /// until then _IsMemoField is false for every field and all values pass to the base driver.
    /// </summary>
    public DBFMEMO() : base()
    {
        m_flexarea = null;
        m_szDrivername = RDDNAME;

        m_wExportMode = 0;

        m_FieldTypes = null;
        m_uipMemoFakeCounters = null;
        m_bPendingDeletes = null;
        m_PendingDeleteInfo = null;
    }

    /// <summary>
    /// Allocates the FlexArea and the per-field arrays sized by m_uiFieldCount, then copies each
    /// field's declared type into m_FieldTypes. Must run after the field list is loaded, since it
    /// indexes m_fields for every field.
    /// </summary>
    private bool _InitIvars()
    {
        bool fRet = true;

        // The FlexArea is built with the runtime's error info object, which its error reporting
        // uses later.
        m_flexarea = new FlexFile.FlexArea( RDDBase.RT_ErrInfo );
        m_FieldTypes = new DBFFIELD.FieldType[m_uiFieldCount];
        m_uipMemoFakeCounters = new uint[m_uiFieldCount];
        m_bPendingDeletes = new bool[m_uiFieldCount];
        m_PendingDeleteInfo = new FlexFile.DBFMemoInfo[m_uiFieldCount];

        // If any allocation is seen as missing, every memo member is reset to null, so callers
        // never see a partial set.
        if ( m_flexarea == null || m_FieldTypes == null ||
             m_uipMemoFakeCounters == null || m_bPendingDeletes == null ||
             m_PendingDeleteInfo == null
            )
        {
            m_flexarea = null;
            m_FieldTypes = null;
            m_uipMemoFakeCounters = null;
            m_bPendingDeletes = null;
            m_PendingDeleteInfo = null;

            fRet = false;
        }
        else
        {
            for ( int i = 0; i < m_uiFieldCount; i++ )
            {
                m_FieldTypes[i] = m_fields[i].fieldType;
            }
        }

        return fRet;
    }

    /// <summary>
    /// For memo fields, answers type, block number, memo length and memo position queries from the
    /// FlexArea, and sets the block reference for DB_FF_SETMEMOBLOCK. Other ordinals and non-memo
    /// fields go to the base driver. Here fCallBase set to true means the query was handled locally
    /// and the base must not be called.
    /// </summary>
    public override bool FieldInfo( uint uiIndex, DBFieldInfo uiOrdinal, ref object lpitm)
    {
        bool fRet;
        bool fCallBase = false;

        fRet = true;

        if (_IsMemoField(uiIndex))
        {
            int iOrdinal;

            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo();
            
            iOrdinal = (int)uiOrdinal;

            switch ( iOrdinal )
            {
                // Reports the type of the stored value as a one-letter string: both 16- and
                // 32-bit, plain or compressed, character data give "C", arrays "A", objects "O",
                // nil "U", and any other type "?".
                case (int)DBFieldInfo.DBS_TYPE:
                    // A failed lookup leaves lpitm unchanged, but fCallBase stays false, so the
                    // base driver still answers the query.
                    fRet = _GetMemoBlockNumber(uiIndex, memoInfo);
                    if ( !fRet )
                        break;

                    switch ( m_flexarea.GetDataType(memoInfo) )
                    {
                        case FlexFile.FPT_DATATYPES.FPT_CHAR:
                        case FlexFile.FPT_DATATYPES.FPT_COMP_CHAR:
                        case FlexFile.FPT_DATATYPES.FPT_32BIT_CHAR:
                        case FlexFile.FPT_DATATYPES.FPT_32BIT_COMP_CHAR:
                            lpitm = "C";
                            break;

                        case FlexFile.FPT_DATATYPES.FPT_16BIT_ARRAY:
                        case FlexFile.FPT_DATATYPES.FPT_32BIT_ARRAY:
                            lpitm = "A";
                            break;

                        case FlexFile.FPT_DATATYPES.FPT_CL_OBJECT:
                        case FlexFile.FPT_DATATYPES.FPT_32BIT_OBJECT:
                            lpitm = "O";
                            break;

                        case FlexFile.FPT_DATATYPES.FPT_NIL:
                            lpitm = "U";
                            break;

                        default:
                            lpitm = "?";
                            break;
                    }

                    fCallBase = true;
                    break;

                // Returns the reference in the form GetFlex2PreparedBlockNumber gives, rather than
                // the raw field text.
                case (int)DBFieldInfo.DBS_MEMOBLOCK:
                    fRet = _GetMemoBlockNumber(uiIndex, memoInfo);
                    if ( fRet )
                        lpitm = memoInfo.GetFlex2PreparedBlockNumber();
                    fCallBase = true;
                    break;

                // The caller passes the new block number in lpitm, which must hold a boxed uint
                // for this cast to succeed.
                case (int)DBFieldInfo.DB_FF_SETMEMOBLOCK:
                    _PutMemoBlockNumber( uiIndex, (uint)lpitm );
                    fCallBase = true;
                    break;

                // The length comes from the FlexArea's record of the stored data, so it reflects
                // the blob and not the width of the DBF field.
                case (int)DBFieldInfo.DBS_MEMOLEN:
                    fRet = _GetMemoBlockNumber(uiIndex, memoInfo);
                    if ( fRet )
                        lpitm = m_flexarea.GetDataLen(memoInfo);
                    fCallBase = true;
                    break;

                case (int)DBFieldInfo.DB_FF_MEMOPOS:
                    fRet = _GetMemoBlockNumber(uiIndex, memoInfo);
                    if ( fRet )
                        lpitm = m_flexarea.GetDataPos( memoInfo );
                    fCallBase = true;
                    break;

		    }
        }

        // Unhandled ordinals, non-memo fields, and DBS_TYPE after a failed lookup all reach the
        // base driver here.
        if ( fCallBase == false )
            fRet = base.FieldInfo(uiIndex, uiOrdinal, ref lpitm);

        return fRet;
    }

    /// <summary>
    /// Flushes the memo file before the table so memo data is written no later than the records
    /// that point to it.
    /// </summary>
    public override bool Flush()
    {
        if ( m_flexarea != null )
            m_flexarea.Flush();

        return base.Flush();
    }

    /// <summary>
    /// For a memo field, reads the block reference from the record, then the whole stored value
    /// (start 0, length 0) as a string decoded with the table encoding. Non-memo fields go to the
    /// base driver.
    /// </summary>
    public override bool GetValue( uint uiField, ref object lpitm )
    {
        bool fRet;

        if (_IsMemoField(uiField))
        {
            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo();

            // Clears any earlier FlexArea error so the report after the lookup reflects only this
            // call.
            m_flexarea.ResetFlexError();

            fRet = _GetMemoBlockNumber(uiField, memoInfo);
            if ( fRet )
                fRet = _VOGetMemoData(memoInfo, 0, 0, ref lpitm);
            else 
                _RDDErrorRetry(m_flexarea);
        }
        else
            fRet = base.GetValue(uiField, ref lpitm);

                
        return fRet;
    }

    /// <summary>
    /// Reports a memo field's stored data length, or 0 when the block reference cannot be read; any
    /// FlexArea error is then reported, whether or not the lookup succeeded.
    /// </summary>
    public override bool GetVarLen( uint uiField, ref uint lpdwLength)
    {
        bool fRet;

        if (_IsMemoField(uiField))
        {
            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo();

            m_flexarea.ResetFlexError();

            fRet = _GetMemoBlockNumber(uiField, memoInfo);
            if ( fRet )
            {
                lpdwLength = m_flexarea.GetDataLen(memoInfo);
                if ( lpdwLength > uint.MaxValue )
                    lpdwLength = 0;
            }
            else
                lpdwLength = 0;

            _RDDError(m_flexarea);
        }
        else
            fRet = base.GetVarLen(uiField, ref lpdwLength);
                        
        return fRet;
    }

    /// <summary>
    /// Frees the blocks that writes replaced, but only after the base GoCold succeeds, so a failed
    /// commit keeps the old blocks that the record may still point to.
    /// </summary>
    public override bool GoCold()
    {
        bool fRet = base.GoCold();
        
        if ( fRet && m_bPendingDeletes != null )
        {
            for ( int i = 0; i < m_uiFieldCount && fRet != false; i++ )
            {
                if ( m_bPendingDeletes[i] )
                {
                    m_flexarea.ResetFlexError();
                    // The Delete result is not checked; the flag is cleared anyway, so each block
                    // is attempted once and any failure goes only to _RDDError.
                    m_flexarea.Delete( m_PendingDeleteInfo[i] );
                    m_bPendingDeletes[i] = false;
                    _RDDError(m_flexarea);
                }
            }
        }

        return fRet;
    }

    /// <summary>
    /// Writes a value to a memo field. The current block is read first; the value is stored through
    /// _VOPutMemoData, and the returned block number is written into the record. The previous block
    /// is then queued for deletion. Nothing is written at end of file, and non-memo fields go to
    /// the base driver.
    /// </summary>
    public override bool PutValue( uint uiField, object /* Data */ lpitm )
    {
        bool fRet = false;
        uint ulBlockNumber = 0;

        if ( _IsMemoField(uiField) )
        {
            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo();

            if ( ! m_fEof )
            {
                m_flexarea.ResetFlexError();

                // Outer loop repeats only while the lock is refused and the retry handler asks
                // for another try; a failed block lookup, GoHot or write releases the shared lock
                // and ends the call.
                do
                {
                    // LockIfShared takes the shared-mode lock on the memo file; every exit after
                    // it succeeds passes through UnLockIfShared.
                    if ( m_flexarea.LockIfShared == false )
                    {
                        if ( _RDDErrorRetry(m_flexarea) )
                            continue;
                        else
                            break;
                    }

                    // The block number read here is the one about to be replaced; it becomes the
                    // pending delete after the new reference is written.
                    fRet = _GetMemoBlockNumber(uiField, memoInfo);
                    if ( ! fRet ) 
                    {
                        m_flexarea.UnLockIfShared();
                        break;
                    }

                    // GoHot is needed before the record buffer is changed by _PutMemoBlockNumber.
                    fRet = GoHot();
                    if ( ! fRet ) 
                    {
                        m_flexarea.UnLockIfShared();
                        break;
                    }
                    do
                    {
                        // Block 0 is passed as the existing block, so the value's location comes
                        // back in ulBlockNumber rather than overwriting the old block in place.
                        _VOPutMemoData( lpitm, 0, ref ulBlockNumber, m_flexarea.CompMode, false );

                        fRet = !m_flexarea.IsError;
                        if ( ! fRet ) 
                        {
                            _RDDError(m_flexarea);
                            break;
                        }
                        else
                        {
                            fRet = _PutMemoBlockNumber(uiField, ulBlockNumber);
                            // When the field held no data there is nothing to free. Otherwise the
                            // first replacement since the last commit is queued. If one is already
                            // queued, the block just replaced came from an uncommitted write and
                            // is deleted at once, while the committed block stays queued.
                            if ( fRet && !memoInfo.NoData )
                            {
                                if ( ! m_bPendingDeletes[uiField] )
                                {
                                    m_PendingDeleteInfo[uiField] = memoInfo;
                                    m_bPendingDeletes[uiField] = true;
                                }
                                else
                                {
                                    m_flexarea.Delete( memoInfo );
                                    _RDDError(m_flexarea);
                                }
                            }
                            else
                                if ( ! _RDDErrorRetry(m_flexarea) )
                                    break;
                        }

                    } while ( ! fRet );

                    // Runs after both success and a failed write, so the lock is released on every
                    // path past LockIfShared.
                    m_flexarea.UnLockIfShared();
                    if ( ! fRet )
                        break;
                    
                }
                while ( ! fRet );
            }

        }
        else
            fRet = base.PutValue(uiField, lpitm);
                
        return fRet;
    }

    /// <summary>
    /// Handles blob-level ordinals against the memo file and passes the rest to the base driver.
    /// DB_FF_BLOBROOT is answered even without a memo file. Every other local ordinal needs
    /// m_flexarea, and after any of them the result is forced to true once errors have been
    /// reported, so failures surface through the error report and not the return value.
    /// </summary>
    public override bool Info( DBInfo uiOrdinal, ref object lpitm )
    {
        bool fRet;
        bool fCallBase;
        object[] arrayData;

        fRet = true;
        fCallBase = false;

        // Clears errors left by earlier calls so the report at the end covers only this ordinal.
        if ( m_flexarea != null )
            m_flexarea.ResetFlexError();

        switch ( uiOrdinal )
        {
            // Returns the executing assembly's version string and returns at once, skipping the
            // error report at the end.
            case DBInfo.DB_FF_BLOBROOT:
                {
            	    object [] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
            	    		typeof(AssemblyVersionAttribute), false);
            	    if(attributes.Length > 0)
                        lpitm = ((AssemblyVersionAttribute)attributes[0]).Version;
                    else
				    	base.Info(uiOrdinal, ref lpitm ); // Back up to DBF
                }
                return true;

            default:
                break;
        }

        // fCallBase is set to true up front and cleared only by the default case, so any ordinal
        // matched below counts as handled.
        if ( fCallBase == false && m_flexarea != null )
        {
            fCallBase = true;

            switch ( uiOrdinal )
            {
                // Always reports that no file lock is held.
                case DBInfo.DBI_ISFLOCK:
                    lpitm = false;
                    break;

                case DBInfo.DB_FF_INTEGRITY:
                    lpitm = m_flexarea.Integrity();
                    break;
                            
                case DBInfo.DB_FF_ABANDONINDEXES:
                    m_flexarea.AbandonIndexes();
                    break;

                case DBInfo.DB_FF_BLOBDIRECTGET:
                    fRet = _BlobDirectGet(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DB_FF_BLOBDIRECTPUT:
                    fRet = _BlobDirectPut(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DB_FF_BLOBDIRECTTYPE:
                    fRet = _BlobDirectType(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DB_FF_BLOBDIRECTLEN:
                    fRet = _BlobDirectLen(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DB_FF_BLOBDIRECTEXPORT:
                    fRet = _BlobDirectExport(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DB_FF_BLOBDIRECTIMPORT:
                    fRet = _BlobDirectImport(m_flexarea, ref lpitm);
                    break;

                // lpitm must be an object array of at least three elements: a 1-based field
                // number, an optional start offset, and an optional length. Non-int start or
                // length values are ignored and left at 0, which reads from the start for the full
                // length.
                case DBInfo.DB_FF_MEMOGETVALUEFILE:
                    try
                    {
                        uint ulBlockNo;
                        uint ulStart, ulDataRead;
                        FlexFile.DBFMemoInfo memoInfo;

                        arrayData = (object [])lpitm;
                        // The first element is 1-based, so for example 3 selects field index 2 of
                        // the record.
                        ulBlockNo = (uint)((int)arrayData[0]-1);
                        ulStart = 0;
                        ulDataRead = 0;

                        if ( arrayData[1] != null)
                        {
                            try
                            {
                                ulStart = (uint)((int)arrayData[1]);
                            }   
                            catch (System.Exception)
                            {
                            }
                        }

                        if ( arrayData[2] != null)
                        {
                            try
                            {
                                ulDataRead = (uint)((int)arrayData[2]);
                            }
                            catch (System.Exception)
                            {
                            }
                        }

                        memoInfo = new FlexFile.DBFMemoInfo();

                        // The lookup result is overwritten by the read that follows, so a failed
                        // lookup is seen only through the read and the error report.
                        fRet = _GetMemoBlockNumber( ulBlockNo, memoInfo );
                        fRet = _VOGetMemoData( memoInfo, ulStart, ulDataRead, ref lpitm );
                        _RDDErrorRetry(m_flexarea);
                    }
                    catch (System.Exception e)
                    {
                        m_flexarea.Error( FlexFile.FLEX_ERR.ERR_READ, FlexFile.FLEXAPI_ERR.E_BLOBGET, FlexFile.FLEXAPI_ERR.E_BLOBGET, e );
                        fRet = false;
                    }
                    break;

                // Accepts only the lossy or store export mode. Any other value raises a FlexArea
                // error and leaves the current mode as it was; a value that is not a boxed int is
                // caught and also returns false.
                case DBInfo.DB_FF_INFOEXPORTMODE:
                    try
                    {
                        DBInfo info;

                        info = (DBInfo)((int)lpitm);
                        if ( info == DBInfo.DB_FF_MEMOEXPORTLOSSY ||
                             info == DBInfo.DB_FF_MEMOEXPORTSTORE )
                        {
                            m_wExportMode = info;
                        }
                        else
                        {
                            m_flexarea.Error( FlexFile.FLEX_ERR.ERR_UNSUPPORTED, FlexFile.FLEXAPI_ERR.E_INVALID_PARAM, FlexFile.FLEXAPI_ERR.E_FLEXINFO );
                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_flexarea.Error( FlexFile.FLEX_ERR.ERR_UNSUPPORTED, FlexFile.FLEXAPI_ERR.E_INVALID_PARAM, FlexFile.FLEXAPI_ERR.E_FLEXINFO, ex );
                        fRet = false;
                    }
                    break;

                case DBInfo.DB_FF_BLOBROOTGET:
                    fRet = _BlobRootGet(m_flexarea, ref lpitm);
                    break;

                case DBInfo.DB_FF_BLOBROOTPUT:
                    fRet = _BlobRootPut(m_flexarea, ref lpitm);
                    break;

                // The lock result goes back to the caller in lpitm; RootLock's outcome is carried
                // there and not in the return value.
                case DBInfo.DB_FF_BLOBROOTLOCK:
                {
                    bool fLock = false;
                    fRet = _BlobRootLock( ref fLock );
                    lpitm = fLock;
                }
                break;

                case DBInfo.DB_FF_BLOBROOTUNLOCK:
                {
                    bool fUnlock = false;
                    fRet = _BlobRootUnlock( ref fUnlock );
                    lpitm = fUnlock;
                }
                break;
            
                case DBInfo.DB_FF_HANDLE:
                    lpitm = m_flexarea.FileHandle;
                    break;
                            
                case DBInfo.DB_FF_MEMOSIZE:
                    lpitm = m_flexarea.BlockSize;
                    break;
                            
                // When a memo file name is known its own extension is returned, which can differ
                // from the default when RT_MemoExt or the found file changed it.
                case DBInfo.DB_FF_MEMOEXT:
                {
                    string ext;
                    ext = m_flexarea.FileName;
		            lpitm = (ext == null) ? MEMOEXT : Path.GetExtension(ext);
                }
                break;

                // Clearing fCallBase here is what sends unlisted ordinals to the base driver.
                default:
                    fCallBase = false;
                    break;

            }
        }

        if ( fCallBase == false )
            fRet = base.Info(uiOrdinal, ref lpitm);
        else
        {
            if ( m_flexarea != null )
            {
                _RDDError(m_flexarea);
                fRet = true;
            }
            else
                fRet = false;
        }
                
        return fRet;
    }

    /// <summary>
    /// Always succeeds, with the fixed driver name set in the constructor.
    /// </summary>
    public override bool SysName(ref string name)
    {
        name = m_szDrivername;
        return true;
    }

    /// <summary>
    /// Before the base driver packs the current record, frees every memo block of that record if it
    /// is marked deleted, so removed rows do not leave orphaned blocks. Errors are reported per
    /// field and do not stop the pack.
    /// </summary>
    public override bool PackRec(uint lRecno, ref bool lpfWritten)
    {
        uint ui;
        bool fDeleted = false;
        bool fRet;
        FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo();

        // Deleted reads the flag of the current record; the pack step relies on the base driver
        // having positioned on the record being packed.
        Deleted ( ref fDeleted );
        if ( fDeleted == true )
        {
            for ( ui = 0; ui < m_uiFieldCount; ui++ )
            {
                if ( _IsMemoField( ui ) )
                {
                    m_flexarea.ResetFlexError();

                    // The same memoInfo object is reused for every field; each lookup sets it
                    // again before it is used.
                    fRet = _GetMemoBlockNumber(ui, memoInfo);
                    if ( fRet )
                        fRet = m_flexarea.Delete( memoInfo );

                    _RDDError(m_flexarea);
                }
            }
        }
        
        return base.PackRec(lRecno, ref lpfWritten);
    }

    /// <summary>
    /// Splits a table transfer so memo-to-memo items are handled by block copying. Those items move
    /// into m_Flextri and are removed from lpDbtri, so the base driver copies only the other
    /// fields, and TransRec copies memo data per record. The split happens only when the
    /// destination reports this driver's name.
    /// </summary>
    public override bool Trans(DBTRANSINFO lpDbtri) 
    {
        bool fRet;
        uint ui, uiSource, uiDest;
        string DestDriverName = null;

        if ( m_flexarea != null )
        {
            m_flexarea.ResetFlexError();

            // Clears the two lowest bits of the caller's transfer flags before the flags are
            // copied and the transfer runs.
            lpDbtri.uiFlags &= ~3;
            // Sized for the full item count, since at most every item can be a memo-to-memo pair;
            // the count starts at 0 and grows as items move over.
            m_Flextri = new DBTRANSINFO( lpDbtri.uiItemCount );
            m_Flextri.lpaDest = lpDbtri.lpaDest;
            m_Flextri.dbsci = lpDbtri.dbsci;
            m_Flextri.uiFlags = lpDbtri.uiFlags;
            m_Flextri.uiItemCount = 0;

            // Only a destination with the same driver name is cast to DBFMEMO, so other
            // destinations keep all their items and take the plain base path.
            lpDbtri.lpaDest.SysName( ref DestDriverName );
            if ( DestDriverName == m_szDrivername )
            {
                DBFMEMO DestMemo = (DBFMEMO)lpDbtri.lpaDest;

                ui = 0;
                while ( ui < lpDbtri.uiItemCount )
                {
                    uiSource = lpDbtri.lpTransItems[ui].uiSource;
                    uiDest = lpDbtri.lpTransItems[ui].uiDest;

                    // Both ends must be memo fields; a memo source going to a non-memo destination
                    // stays with the base transfer.
                    if ( ( m_FieldTypes[uiSource] == DBFFIELD.FieldType.Memo ) &&
                         ( DestMemo.fieldTypes != null ) &&
                         ( DestMemo.fieldTypes[uiDest] == DBFFIELD.FieldType.Memo ) )
                    {
                        m_Flextri.lpTransItems[m_Flextri.uiItemCount] = lpDbtri.lpTransItems[ui];
                        m_Flextri.uiItemCount++;

                        if ( ui < lpDbtri.uiItemCount-1 )
                        {
                            // Shifts the remaining items left by one over the moved item, and ui
                            // is not advanced, so the shifted item is examined next. For example,
                            // items [memo A, B, C] leave [B, C] with a count of 2, and m_Flextri
                            // holds A.
                            Array.Copy( lpDbtri.lpTransItems, ui + 1, lpDbtri.lpTransItems, ui, lpDbtri.uiItemCount - 1 - ui );
                        }

                        lpDbtri.uiItemCount--;
                    }
                    else
                        ui++;
                }
            }
        }

        // lpDbtri now excludes the moved items, so the base transfer never copies raw block
        // references between the two memo files.
        fRet = base.Trans( lpDbtri );

        // Reset after the transfer so later TransRec calls outside a Trans find no memo items.
        if ( m_flexarea != null )
            m_Flextri = new DBTRANSINFO( 0 );

        return fRet;

    }


    /// <summary>
    /// Copies one record. The base driver copies the remaining fields and appends the destination
    /// record; then each memo item's blob is copied into the destination's memo file and the new
    /// block number is stored in the destination field.
    /// </summary>
    public override bool TransRec(DBTRANSINFO lpDbtri) 
    {
        bool fRet;
        uint ui;
        FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo();
        uint ulBlockNumber = 0;

        fRet = true;

        // When every item was a memo item, the base call is skipped, and the destination record is
        // appended below instead.
        if ( lpDbtri.uiItemCount > 0 )
            fRet = base.TransRec( lpDbtri );


        if ( fRet && m_Flextri != null && m_Flextri.uiItemCount > 0 ) 
        {
            // Append(true) supplies the destination record that base.TransRec would otherwise have
            // created.
            if ( lpDbtri.uiItemCount == 0 )
                fRet = ((DBFMEMO)lpDbtri.lpaDest).Append(true);

            if ( fRet )
            {
                DBFMEMO DestMemo = (DBFMEMO)lpDbtri.lpaDest;

                // Holds the source memo file lock in shared mode for the whole block-copy loop; if
                // the lock is refused, the error is reported and no memo data is copied.
                if ( m_flexarea.LockIfShared )
                {
                    for ( ui = 0; ui < m_Flextri.uiItemCount; ui++ )
                    {
                        fRet = _GetMemoBlockNumber( m_Flextri.lpTransItems[ui].uiSource, memoInfo );
                        if ( fRet )
                        {
                            // CopyData writes the source blob into the destination's FlexArea and
                            // returns its block number there, so references are never shared
                            // between the two files.
                            ulBlockNumber = m_flexarea.CopyData( memoInfo, DestMemo.flexArea );

                            _RDDErrorRetry(m_flexarea);
                        }
                        if ( fRet )
                            fRet = DestMemo._PutMemoBlockNumber( m_Flextri.lpTransItems[ui].uiDest, ulBlockNumber );
                        // On the first failure the half-filled destination record is deleted and
                        // the loop stops; memo items after it are not copied.
                        if ( !fRet )
                        {
                            DestMemo.DeleteRecord();

                            break;
                        }
                    }

                    m_flexarea.UnLockIfShared();
                }
                else
                    _RDDErrorRetry(m_flexarea);

            }
        }

        return fRet;
    }

    /// <summary>
    /// Empties the table first, then the memo file, and only when the table Zap succeeded, so memo
    /// data is never cleared while records still point to it.
    /// </summary>
    public override bool Zap()
    {
        bool fOk = base.Zap();

        // The memo file is emptied only when the base Zap reports success.
        if ( fOk == true && m_flexarea != null )
        {
            m_flexarea.ResetFlexError();
            // The loop condition needs _RDDErrorRetry to return true, and it returns false on
            // every path, so the FlexArea Zap runs once.
            do
            {
                fOk = m_flexarea.Zap();
            }
            while ( _RDDErrorRetry(m_flexarea) && ! fOk );
        }

        return fOk;
    }

    /// <summary>
    /// Frees every block still queued for deletion, then closes the FlexArea. The result reflects
    /// only the FlexArea error state after Close; Delete results are overwritten.
    /// </summary>
    public override bool CloseMemFile()
    {
        bool fOk = true;
        uint   ui;

        if ( m_flexarea != null )
        {
            m_flexarea.ResetFlexError();

            // Delete any pending memo blocks
            for ( ui = 0; ui < m_uiFieldCount; ui++ )
            {
                // Relies on the pending-delete arrays existing whenever m_flexarea does, which
                // holds because _InitIvars creates them together.
                if ( m_bPendingDeletes[ui] )
                {
                    fOk = m_flexarea.Delete( m_PendingDeleteInfo[ui] );
                    m_bPendingDeletes[ui] = false;
                }
            }

            m_flexarea.Close();

            // Overwrites any Delete result, so a failed pending delete shows only if it leaves the
            // FlexArea in an error state.
            fOk = !m_flexarea.IsError;

            _RDDError(m_flexarea);
        }

        return fOk;
    }

    /// <summary>
    /// Disposes the FlexArea once, only on the explicit dispose path, and always passes the call on
    /// to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
    	if(!m_disposed)
    	{
    		if(disposing)
    		{
				if ( m_flexarea != null )
				{
					m_flexarea.Dispose();
					m_flexarea = null;
				}
    		}
    		m_disposed = true;
    	}
    	base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the memo file for a new table only when it has memo fields, and returns true without
    /// doing anything otherwise. The memo name is the table name with RT_MemoExt, or the default
    /// extension, and relative paths are resolved against RT_Default when set or the current
    /// directory otherwise. The file is created, reopened through _OpenFile, and attached to the
    /// FlexArea. On failure the handle is closed and m_memoName cleared.
    /// </summary>
    public override bool CreateMemFile(DBOPENINFO lpdboi)
    {
        bool fRet;
        ushort usBlockSize = 0;

        fRet = true;

        // Determine if we need to create a memo file
        if ( _HasMemoFields() )
        {
            // The _InitIvars result is overwritten by the Create call below.
            fRet = _InitIvars();

            usBlockSize = (ushort)RDDBase.RT_MemoBlockSize;
            // Marks the table header as having this memo file.
            m_header.Signature = 245;
            m_memoName = Path.ChangeExtension( lpdboi.sName, RDDBase.RT_MemoExt ?? MEMOEXT);
        }
        else
            return fRet;

        // Look for absolute path before appending default directory...
        if ( ! Path.IsPathRooted(m_memoName) )
            if ( string.IsNullOrEmpty(RDDBase.RT_Default) )
                m_memoName = Path.GetFullPath( m_memoName );
            else
                m_memoName = Path.Combine(RDDBase.RT_Default, m_memoName);

        // Create and Open are separate steps; the file handle from _OpenFile is what the FlexArea
        // works through afterwards.
        fRet = m_flexarea.Create( m_memoName, usBlockSize );
        if ( ! m_flexarea.IsError )
        {
            m_dbt = _OpenFile( ref m_memoName );
            fRet = m_flexarea.Open( m_dbt, m_memoName, lpdboi.sAlias, lpdboi.fReadOnly, lpdboi.fShared );
        }
        else
        {
            _RDDErrorRetry(m_flexarea);
            fRet = false;
        }

        // Closes a handle left by a failed Open, so the table is not left holding an unattached
        // memo file.
        if ( ! fRet )
        {
            if ( m_dbt != null )
            {
                m_dbt.Close();
                m_dbt = null;
            }
            m_memoName = null;
        }

        return fRet;
    }

    /// <summary>
    /// Replaces the field list with one 1-byte logical field named NOFIELDS, for a table that needs
    /// a valid field layout but no columns.
    /// </summary>
    private void SetupFields()
    {
        DBFFIELD DbfField = new DBFFIELD();

        SetFieldExtent(1);

        DbfField.fieldName = "NOFIELDS";
        DbfField.fieldLength = 1;
        DbfField.fieldType = DBFFIELD.FieldType.Logical;
        DbfField.fieldAlias = DbfField.fieldName;
        DbfField.fieldDecimals = 0;

        AddField( ref DbfField );
    }

    /// <summary>
    /// Writes a memo field's value to a file using the current export mode. A field with no data,
    /// or block 0, writes nothing and returns true. Non-memo fields go to the base driver. Errors
    /// are reported only when the result is false.
    /// </summary>
    public override bool GetValueFile(uint uiIndex, string lpbFile)
    {
        bool fRet;

        fRet = true;

        if (_IsMemoField(uiIndex))
        {
            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo();
            fRet = _GetMemoBlockNumber(uiIndex, memoInfo);

            // A block number of 0 means there is nothing to export, so no file is created or
            // changed.
            if ( fRet && memoInfo.BlockNumber > 0 )
            {
                fRet = _ExportFile(memoInfo, lpbFile, m_wExportMode);
            }
        }
        else
            fRet = base.GetValueFile(uiIndex, lpbFile);

        if ( fRet == false && m_flexarea != null )
        {
            _RDDError(m_flexarea);
        }

                
        return fRet;
    }

    /// <summary>
    /// Opens the memo file of an existing table. The fileName argument is not used; the name comes
    /// from the table name with RT_MemoExt or the default extension. Tables without memo fields
    /// succeed without opening anything.
    /// </summary>
    public override bool OpenMemFile(string fileName)
    {
        bool fOk = true;

        if ( _HasMemoFields() )
        {
            // Must run before the FlexArea is used below, since it creates the FlexArea.
            _InitIvars();

            // Records that the table has an open memo file.
            m_fDbt = true;
            m_memoName = Path.ChangeExtension( m_dbfName, RDDBase.RT_MemoExt ?? MEMOEXT);

            try
            {
                // _OpenFile may change m_memoName to the name actually found, and that name is
                // then given to the FlexArea.
                m_dbt = _OpenFile( ref m_memoName ); // Update MemoName with the truly found name
                fOk = m_flexarea.Open( m_dbt, m_memoName, m_alias, m_fReadOnly, m_fShared );
            }
            catch (Exception e)
            {
                m_flexarea.Error( FlexFile.FLEX_ERR.ERR_OPEN, FlexFile.FLEXAPI_ERR.E_OPENMEMOFILE, FlexFile.FLEXAPI_ERR.E_UNKNOWN_FUNC, e );
                fOk = false;
            }
        }

        return fOk;
    }

    /// <summary>
    /// Imports a file into a memo field. The same lock, GoHot and pending-delete steps as PutValue
    /// apply, with the data written by _ImportFile instead of _VOPutMemoData. Writes at end of file
    /// are skipped, and non-memo fields go to the base driver.
    /// </summary>
    public override bool PutValueFile(uint uiField, string lpbFile)
    {
        bool fRet;
        uint ulBlockNumber = 0;

        fRet = false;

        if ( _IsMemoField(uiField) )
        {
            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo();

            if ( ! m_fEof )
            {
                do
                {
                    if ( m_flexarea.LockIfShared == false )
                    {
                        if ( _RDDErrorRetry(m_flexarea) )
                            continue;
                        else
                            break;
                    }

                    fRet = _GetMemoBlockNumber(uiField, memoInfo);
                    if ( ! fRet ) 
                    {
                        m_flexarea.UnLockIfShared();
                        break;
                    }

                    fRet = GoHot();
                    if ( ! fRet ) 
                    {
                        m_flexarea.UnLockIfShared();
                        break;
                    }

                    // On success ulBlockNumber holds the new block containing the file's bytes; on
                    // failure the record is left unchanged.
                    fRet = _ImportFile(lpbFile, ref ulBlockNumber );
                    if ( fRet )
                    {
                        fRet = _PutMemoBlockNumber( uiField, ulBlockNumber);
                        // Same queueing rule as PutValue: the first block replaced since the last
                        // commit waits for GoCold, and any later replacement is deleted at once.
                        if ( fRet && !memoInfo.NoData )
                        {
                            if ( ! m_bPendingDeletes[uiField] )
                            {
                                m_PendingDeleteInfo[uiField] = memoInfo;
                                m_bPendingDeletes[uiField] = true;
                            }
                            else
                            {
                                m_flexarea.Delete( memoInfo );
                            }
                        }
                    }
                    // Releases the lock on both outcomes before the loop decides whether to stop.
                    m_flexarea.UnLockIfShared();
                    if ( ! fRet )
                        break;
                   
                }
                while ( ! fRet );
            }
            
        }
        else
            fRet = base.PutValueFile(uiField, lpbFile);
                
        return fRet;
    }

	// Support properties and methods

    internal FlexFile.FlexArea flexArea
    {
    	// Lets another instance of this driver reach this table's FlexArea, as TransRec does for
    	// the destination.
    	get
    	{
    		return m_flexarea;
    	}
    }

	/// <summary>
	/// Exposes the declared-type snapshot so Trans can check whether a destination field is a memo;
	/// it is null until the destination has set up its memo file.
	/// </summary>
	internal DBFFIELD.FieldType[] fieldTypes
	{
		get
		{
			return m_FieldTypes;
		}
	}

    /// <summary>
    /// Scans the live field list rather than the snapshot, since it runs before _InitIvars creates
    /// that snapshot.
    /// </summary>
    private bool _HasMemoFields()
    {
        uint ui;

        for ( ui = 0; ui < m_uiFieldCount; ui++ )
        {
            if ( m_fields[ui].fieldType == DBFFIELD.FieldType.Memo )
                return true;
        }

        return false;
    }
    
    /// <summary>
    /// Reads a memo field's stored block reference into memoinfo. The field is temporarily retyped
    /// as Character so the base driver returns its raw text, and the field's raw bytes are also
    /// scanned. Bytes that are only digits and spaces are parsed as a number, and all spaces mean
    /// no data. Any other byte makes the raw bytes a Flex2MemoField reference. Returns false for
    /// non-memo fields or when the base read fails, in which case memoinfo is set to no data.
    /// </summary>
    private bool _GetMemoBlockNumber(uint uiField, FlexFile.DBFMemoInfo memoinfo)
    {
        bool fRet;
        byte[] szBlockNo = null;
        int i;
        bool fHasChars;
        object objStorage = null;
        Boolean fStaticVar;
        Boolean fBuffValid;

        // Determine the block useage for this specific field
        if (! _IsMemoField(uiField))
            return false;

        // Only the outermost call changes the type, so nested calls on the same field keep the
        // Character view until the last one returns.
        if ( m_uipMemoFakeCounters[uiField] == 0 )
            m_fields[uiField].fieldType = DBFFIELD.FieldType.Character;

        ++m_uipMemoFakeCounters[uiField];

		// The base read runs with ANSI conversion off and the buffer-valid flag restored
		// afterwards, so reading the reference changes neither the global setting nor the record
		// buffer state.
		fStaticVar = RDDBase.RT_Ansi;
	    RDDBase.RT_Ansi = false;
		fBuffValid = m_fBuffValid;
        fRet = base.GetValue(uiField, ref objStorage);
	    m_fBuffValid = fBuffValid;
	    RDDBase.RT_Ansi = fStaticVar;

        if ( fRet )
        {
            uint    uiFieldLen;
            uint    uiFieldPos;
            bool    fAllZeroes;
            string  szBlock;

            // The raw bytes come straight from the record buffer at the field's offset,
            // independent of how GetValue formatted the value.
            uiFieldLen = m_fields[uiField].fieldLength;
            uiFieldPos = m_fieldOffsets[uiField];
            fAllZeroes = true;

		    szBlock = objStorage.ToString();

            szBlockNo = new byte[uiFieldLen];

            Array.Copy( m_lpbBuffer, uiFieldPos, szBlockNo, 0, uiFieldLen );

            fHasChars = false;

            // Digits clear fAllZeroes, spaces are skipped, and the first other byte sets fHasChars
            // and stops the scan. For example "    1234" parses as block 1234, "        " gives no
            // data, and "0000000000" counts as digits and parses as 0.
            for ( i = 0; i < uiFieldLen; i++ )
            {
                if ( szBlockNo[i] >= 0x30 && szBlockNo[i] <= 0x39 )
                    fAllZeroes = false;
                else
                    if ( szBlockNo[i] != 0x20 )
                    {
                        fHasChars = true;
                        break;
                    }
            }
            
            // Numeric references are parsed from the text that GetValue returned, not from the raw
            // bytes.
            if ( fHasChars )
                memoinfo.Set( new FlexFile.Flex2MemoField(szBlockNo) );
            else
                if ( ! fAllZeroes )
                    memoinfo.Set( Convert.ToUInt32(szBlock) );
                else
                    memoinfo.SetNoData();
        }
        else
            memoinfo.SetNoData();


        // Unwinds the nesting depth so the outermost call restores the Memo type.
        --m_uipMemoFakeCounters[uiField];

        if ( m_uipMemoFakeCounters[uiField] == 0 )
            m_fields[uiField].fieldType = DBFFIELD.FieldType.Memo;

        return fRet;
    }

    /// <summary>
    /// Stores a block number in a memo field by retyping it as NumericString for the base PutValue,
    /// then restoring Memo. Like _GetMemoBlockNumber, only the outermost nested call switches the
    /// type. Returns false for non-memo fields.
    /// </summary>
    private bool _PutMemoBlockNumber( uint uiField, uint uiBlock)
    {
        bool fRet;
        object objStorage;

        if (! _IsMemoField(uiField))
            return false;

        if ( m_uipMemoFakeCounters[uiField] == 0 )
            m_fields[uiField].fieldType = DBFFIELD.FieldType.NumericString;

        ++m_uipMemoFakeCounters[uiField];

        // The base numeric path is given the block number as a boxed Int32.
        objStorage = (Int32)uiBlock;

        fRet = base.PutValue(uiField, objStorage );
    
        --m_uipMemoFakeCounters[uiField];

        if ( m_uipMemoFakeCounters[uiField] == 0 )
            m_fields[uiField].fieldType = DBFFIELD.FieldType.Memo;

        return fRet;
    }

    /// <summary>
    /// Returns false for every field until _InitIvars has run, so a table without a memo file
    /// treats every field as ordinary.
    /// </summary>
    private bool _IsMemoField( uint uiField )
    {
        if ( m_FieldTypes == null )
            return false;

        return ( m_FieldTypes[uiField] == DBFFIELD.FieldType.Memo ? true : false );
    }

    /// <summary>
    /// Reads wLength bytes from offset lStart of the value at memoinfo, with 0 for both meaning the
    /// whole value, and returns it as a string decoded with the table encoding. A successful read
    /// of no data gives "", and a failed read sets lpitm to null.
    /// </summary>
    private bool _VOGetMemoData( FlexFile.DBFMemoInfo memoinfo, long lStart, uint wLength, ref object lpitm )
    {
        byte[] lpbReturn = null;
        bool fRet;
        string szString = null;
        uint dwReturned;
        object itmData = null;
        
        // The FlexArea fills itmData, and both branches below treat it as a byte array.
        fRet = m_flexarea.FlexGetMemoData( memoinfo, ref itmData, lStart, wLength );
        if ( fRet )
        {
            if ( itmData != null )
            {
                if ( m_fAnsi )
                {
                    lpbReturn = (byte[]) itmData;
                    dwReturned = (uint)lpbReturn.Length;
                    szString = m_encoding.GetString( lpbReturn, 0, (int)dwReturned );
                }
                else
                    szString = m_encoding.GetString( (byte[])itmData, 0, ((byte[])itmData).Length );
            }
            else
                szString = "";
        }

        lpitm = szString;
        return fRet;
    }

    /// <summary>
    /// Wraps a bare block number in a DBFMemoInfo; callers pass 0 when the value should get its own
    /// location and the resulting number should be read back from ulpNewBlockNumber.
    /// </summary>
    private void _VOPutMemoData( object itmData, uint ulBlockNo, ref uint ulpNewBlockNumber, FlexFile.COMPTYPE compType, bool bAppend )
    {
        FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo(ulBlockNo);
    
        _VOPutMemoData( itmData, memoInfo, ref ulpNewBlockNumber, compType, bAppend );
    }

    /// <summary>
    /// Hands the value to the FlexArea. Strings are converted to bytes first, and other objects are
    /// passed as they are. The new block number comes back through ulpNewBlockNumber, and failures
    /// appear only in the FlexArea error state, which callers check through IsError.
    /// </summary>
    private void _VOPutMemoData(object itmData, FlexFile.DBFMemoInfo memoInfo, ref uint ulpNewBlockNumber, FlexFile.COMPTYPE compType, bool bAppend)
    {

        // A string is turned into bytes with the table's encoding, and the buffer is sized to the
        // encoded length.
        if (Type.GetTypeCode(itmData.GetType()) == System.TypeCode.String)
        {
                string szWork = (string)itmData;
                int iLength = szWork.Length;
                // Sizing by GetByteCount rather than by character count keeps multi-byte encodings
                // from overflowing the buffer.
                byte[] lpszBytes = new byte[m_encoding.GetByteCount(szWork)];
    
                m_encoding.GetBytes(szWork, 0, iLength, lpszBytes, 0);	

                m_flexarea.FlexPutMemoData( lpszBytes, memoInfo, ref ulpNewBlockNumber, compType, bAppend );
        }
        else
             m_flexarea.FlexPutMemoData( itmData, memoInfo, ref ulpNewBlockNumber, compType, bAppend );

    }

    /// <summary>
    /// Reports a pending FlexArea error, naming the memo file, and does nothing when there is none.
    /// </summary>
    private void _RDDError(FlexFile.FlexArea pFlexArea)
    {
        if ( pFlexArea != null )
        {
            FlexFile.FlexAPIError lpFlexError = pFlexArea.FlexError;
            if ( lpFlexError.IsError  )
                lpFlexError.ReportError( true, m_memoName);
        }
    }


    /// <summary>
    /// Ask how to handle an error
    /// </summary>
    /// <returns>true = retry</returns>
    /// <param name="pFlexArea"></param>
    private bool _RDDErrorRetry(FlexFile.FlexArea pFlexArea)
    {
        // Both branches set fRetry to false, so this always returns false, and loops that continue
        // on its result run their body once.
        bool fRetry = true;

        if ( pFlexArea != null )
        {
            FlexFile.FlexAPIError lpFlexError = pFlexArea.FlexError;
            if ( lpFlexError.IsError  )
                lpFlexError.ReportError( false, m_memoName);

            fRetry = false;
        }
        else
            fRetry = false;

        return fRetry;
    }

    /// <summary>
    /// Takes a boxed uint block number in lpitmValue and replaces it with a one-letter char type
    /// code. The letters match FieldInfo's, except that no data gives '?' and an unknown type gives
    /// 'E'. It always returns true.
    /// </summary>
    private bool _BlobDirectType(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
    {
        uint uiBlock;
        char cRet;

        uiBlock = (uint)lpitmValue;

        switch ( lpFlexArea.GetDataType(uiBlock) )
        {
            case FlexFile.FPT_DATATYPES.FPT_CHAR:
            case FlexFile.FPT_DATATYPES.FPT_COMP_CHAR:
            case FlexFile.FPT_DATATYPES.FPT_32BIT_CHAR:
            case FlexFile.FPT_DATATYPES.FPT_32BIT_COMP_CHAR:
                cRet = 'C';
                break;

            case FlexFile.FPT_DATATYPES.FPT_16BIT_ARRAY:
            case FlexFile.FPT_DATATYPES.FPT_32BIT_ARRAY:
                cRet = 'A';
                break;

            case FlexFile.FPT_DATATYPES.FPT_CL_OBJECT:
            case FlexFile.FPT_DATATYPES.FPT_32BIT_OBJECT:
                cRet = 'O';
                break;

            case FlexFile.FPT_DATATYPES.FPT_NIL:
                cRet = 'U';
                break;

            case FlexFile.FPT_DATATYPES.FPT_NODATA:
                cRet = '?';
                break;

            default:
                cRet = 'E';
                break;
        }

        lpitmValue = cRet;
        return true;
    }

    /// <summary>
    /// Replaces a boxed uint block number with the stored data length for that block; it always
    /// returns true.
    /// </summary>
    private bool _BlobDirectLen(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
    {
        uint uiBlock;

        uiBlock = (uint)lpitmValue;
        lpitmValue = lpFlexArea.GetDataLen(uiBlock);
        return true;
    }

    /// <summary>
    /// Expects an array of [existing block as int, file name]. The file is imported into a new
    /// block, the existing block is freed if nonzero once the import succeeds, and the new block
    /// number is returned in lpitmValue. An empty or null file name returns true with block 0 and
    /// changes nothing.
    /// </summary>
    private bool _BlobDirectImport(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
    {
        int iNewBlock;
        uint ulBlockNo;
        string lpbFile;
        object[] arrayData;
        bool fRet = false;

        try
        {
            arrayData = ( object[] )lpitmValue;
            iNewBlock = (int)arrayData[0];
            lpbFile = (string)arrayData[1];

            ulBlockNo = 0;

            fRet = true;

            if ( ! string.IsNullOrEmpty(lpbFile) )
            {
                fRet = _ImportFile(lpbFile, ref ulBlockNo);
                // Frees the block number the caller passed in once the import succeeds; the
                // imported data is held in the new block.
                if ( fRet && iNewBlock != 0 )
                    m_flexarea.Delete((uint)iNewBlock);
            }

            lpitmValue = ulBlockNo;

            return fRet;
        }
        catch (Exception e)
        {
            m_flexarea.Error( FlexFile.FLEX_ERR.ERR_OPEN, FlexFile.FLEXAPI_ERR.E_OPENMEMOFILE, FlexFile.FLEXAPI_ERR.E_UNKNOWN_FUNC, e );
            fRet = false;
        }
        return fRet;
    }


    /// <summary>
    /// Expects an array of [block as int, file name, export mode as int]. An empty name, or a mode
    /// other than lossy or store, raises a FlexArea error and returns false. The outcome is also
    /// written back into lpitmValue as a bool.
    /// </summary>
    private bool _BlobDirectExport(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
    {
        object[] arrayData;
        int iBlock;
        string lpbFile;
        DBInfo wExportMode;
        bool fRet = false;

        try
        {
            arrayData = ( object[] )lpitmValue;
            iBlock = (int)arrayData[0];
            lpbFile = (string)arrayData[1];
            wExportMode = (DBInfo)((int)arrayData[2]);

            if ( string.IsNullOrEmpty(lpbFile) ||
                 ( wExportMode != DBInfo.DB_FF_MEMOEXPORTLOSSY &&
                   wExportMode != DBInfo.DB_FF_MEMOEXPORTSTORE )
               )
            {
                m_flexarea.Error( FlexFile.FLEX_ERR.ERR_BADDATATYPE, FlexFile.FLEXAPI_ERR.E_INVALID_PARAM, FlexFile.FLEXAPI_ERR.E_BLOBDIRECTEXPORT );
            }
            else
            {
                FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo((uint)iBlock);
                fRet = _ExportFile(memoInfo, lpbFile, wExportMode);
            }
        }
        catch (Exception e)
        {
            m_flexarea.Error( FlexFile.FLEX_ERR.ERR_OPEN, FlexFile.FLEXAPI_ERR.E_OPENMEMOFILE, FlexFile.FLEXAPI_ERR.E_UNKNOWN_FUNC, e );
            fRet = false;
        }

        lpitmValue = fRet;

        return fRet;
    }

    /// <summary>
    /// Expects an array of [block, start, length], all boxed ints. Negative values wrap when cast
    /// to uint. The data read is returned as a string in lpitmValue.
    /// </summary>
    private bool _BlobDirectGet(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
    {
        object[] arrayData;
        bool fRet = true;
        int iBlock, iStart, iRead;
        uint ulBlockNo, ulStart, ulRead;

        try
        {
            arrayData = ( object[] )lpitmValue;

            iBlock = (int)arrayData[0];
            iStart = (int)arrayData[1];
            iRead  = (int)arrayData[2];

            ulBlockNo = (uint)iBlock;
            ulStart = (uint)iStart;
            ulRead = (uint)iRead;

            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo(ulBlockNo);
            fRet = _VOGetMemoData( memoInfo, ulStart, ulRead, ref lpitmValue );
            _RDDErrorRetry(m_flexarea);
        }
        catch (Exception e)
        {
            m_flexarea.Error( FlexFile.FLEX_ERR.ERR_OPEN, FlexFile.FLEXAPI_ERR.E_OPENMEMOFILE, FlexFile.FLEXAPI_ERR.E_UNKNOWN_FUNC, e );
            fRet = false;
        }

        return fRet;
    }

    /// <summary>
    /// Expects an array of [block as int, value]. The value is stored and lpitmValue is replaced
    /// with the block number from the FlexArea; the result is false when the FlexArea reports an
    /// error.
    /// </summary>
    private bool _BlobDirectPut(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
    {
        object[] arrayData;
        object itmData;
        int iBlock;
        uint ulBlockNo, ulNewBlock;
        bool fRet = true;

        ulNewBlock = 0;

        try
        {
            arrayData = ( object[] )lpitmValue;
            iBlock = (int)arrayData[0];
            itmData = arrayData[1];
            
            ulBlockNo = (uint)iBlock;

            _VOPutMemoData( itmData, ulBlockNo, ref ulNewBlock, m_flexarea.CompMode, false );

            fRet = ! m_flexarea.IsError;
            _RDDErrorRetry(m_flexarea);

            lpitmValue = ulNewBlock;
        }
        catch (Exception e)
        {
            m_flexarea.Error( FlexFile.FLEX_ERR.ERR_OPEN, FlexFile.FLEXAPI_ERR.E_BLOBDIRECTPUT, FlexFile.FLEXAPI_ERR.E_BLOBDIRECTPUT, e );
            fRet = false;
        }

        return fRet;
    }

    /// <summary>
    /// Returns the value stored at the memo file's root block, or null when the root is 0, meaning
    /// no root has been set.
    /// </summary>
    private bool _BlobRootGet(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
    {
        uint ulBlockNo;
        bool fRet = true;
        
        ulBlockNo = lpFlexArea.Root;
        if ( ulBlockNo == 0 )
        {
            lpitmValue = null;
        }
        else
        {
            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo(ulBlockNo);
            fRet = _VOGetMemoData( memoInfo, 0, 0, ref lpitmValue );
        }

        _RDDError(lpFlexArea);

        return fRet;
    }

    /// <summary>
    /// Stores lpitmValue at the current root block and registers the resulting block as the new
    /// root. lpitmValue is replaced with the bool outcome, and an exception leaves fRet as it was
    /// when the exception occurred.
    /// </summary>
    private bool _BlobRootPut(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
    {
        uint ulNewBlock = 0;
        bool fRet = true;
        
        try
        {
            fRet = true;

            // _RDDErrorRetry always returns false, so the store is attempted once.
            do
            {
                _VOPutMemoData( lpitmValue, lpFlexArea.Root, ref ulNewBlock, lpFlexArea.CompMode, false );

                fRet = !m_flexarea.IsError;

            } while ( _RDDErrorRetry(flexArea) && !fRet );

            if ( fRet )
            {
                fRet = lpFlexArea.RootPut( ulNewBlock );
                if ( ! fRet )
                    _RDDError(flexArea);
            }

            lpitmValue = fRet;
        }
        catch (Exception e)
        {
            lpFlexArea.Error( FlexFile.FLEX_ERR.ERR_WRITE, FlexFile.FLEXAPI_ERR.E_BLOBDIRECTPUT, FlexFile.FLEXAPI_ERR.E_BLOBDIRECTPUT, e );
        }

        return fRet;
    }

    /// <summary>
    /// The lock result is returned through the ref parameter, and the method itself always reports
    /// success.
    /// </summary>
    private bool _BlobRootLock(ref bool lpitmValue)
    {
        lpitmValue = m_flexarea.RootLock();

        return true;
    }

    /// <summary>
    /// Releases the root lock and always reports success.
    /// </summary>
    private bool _BlobRootUnlock(ref bool lpitmValue)
    {
        m_flexarea.RootUnlock();
        lpitmValue = true;
        return true;
    }

    /// <summary>
    /// Carries the input stream and file name into the static import callback through the
    /// FlexArea's user-data argument.
    /// </summary>
    private class ImportFilePassThru
    {
        public ImportFilePassThru()
        {}
        internal object          lpa;
        internal FileStream      hInputFile;
        internal string          lpszFileName;
    }
    
    /// <summary>
    /// Called by FlexArea.PutData to supply ulDataLength bytes from the input stream, copied in
    /// chunks of up to FILE_XFER_BUFFERSIZE. For example, 10000 bytes go as 4096, 4096 and 1808. A
    /// short read or a failed Write sets a FlexArea error and stops with false.
    /// </summary>
    private static bool ImportFileCallback(FlexFile.FlexArea DestArea, uint ulDataLength, object lpUserData)
    {
        byte[] Buffer;
        uint uiReadBytes;
        FileStream hInputFile;
        bool fRet;
        ImportFilePassThru top = (ImportFilePassThru) lpUserData;
        
        fRet = true;

        hInputFile = top.hInputFile;

        Buffer = new byte[FILE_XFER_BUFFERSIZE];
        if ( Buffer == null )
        {
            DestArea.Error( FlexFile.FLEX_ERR.ERR_ALLOCFAILED, FlexFile.FLEXAPI_ERR.E_OUT_OF_MEMORY, FlexFile.FLEXAPI_ERR.E_IMPORTFILECALLBACK, null);
            fRet = false;
        }
        else
            while ( ulDataLength > 0 )
            {
                uiReadBytes = FILE_XFER_BUFFERSIZE;
                if ( ulDataLength < uiReadBytes )
                    uiReadBytes = ulDataLength;
                // A short read counts as failure even when more bytes could follow, so the file
                // must yield each chunk in one Read call.
                if ( hInputFile.Read( Buffer, 0, (int)uiReadBytes) == uiReadBytes )
                {
                    if ( DestArea.Write( Buffer, uiReadBytes ) )
                    {
                        ulDataLength -= uiReadBytes;
                    }
                    else
                    {
                        DestArea.Error( FlexFile.FLEX_ERR.ERR_WRITE, FlexFile.FLEXAPI_ERR.E_WRITE_FAILED, FlexFile.FLEXAPI_ERR.E_IMPORTFILECALLBACK, null );
                        fRet = false;
                        break;
                    }
                }
                else
                {
                    DestArea.Error( FlexFile.FLEX_ERR.ERR_READ, FlexFile.FLEXAPI_ERR.E_READ_FAILED, FlexFile.FLEXAPI_ERR.E_IMPORTFILECALLBACK, null );
                    fRet = false;
                    break;
                }
            }

        return fRet;
    }

    /// <summary>
    /// Imports a whole file as a character value and returns its block number. The file is opened
    /// with _OpenFile, its size chosen as 16- or 32-bit character data, and the bytes streamed in
    /// by ImportFileCallback. Block 0 from PutData, or any exception, reports the error and returns
    /// false.
    /// </summary>
    private bool _ImportFile(string lpbFile, ref uint lpdwBlockNumber)
    {
        bool fRet = true;

        const uint my64K = 65536;

        fRet = true;
        
        try
        {
            uint uiFileSize;
            FlexFile.FPT_DATATYPES uiType;

            // _OpenFile may change lpbFile to the name it actually found.
            FileStream hInputFile = _OpenFile(ref lpbFile);
            ImportFilePassThru top = new ImportFilePassThru();
            top.lpa = this;
            top.hInputFile = hInputFile;
            top.lpszFileName = lpbFile;

            /* Determine length */
            uiFileSize = (uint)hInputFile.Length;
            // Block 0 asks PutData to place the data in a new location.
            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo(0);
            
            // Sizes up to 65535 bytes use the 16-bit character type and larger ones the 32-bit
            // type; for example 65535 bytes stays FPT_CHAR and 70000 becomes FPT_32BIT_CHAR.
            if ( uiFileSize > my64K-1 )
                uiType = FlexFile.FPT_DATATYPES.FPT_32BIT_CHAR;
            else
                uiType = FlexFile.FPT_DATATYPES.FPT_CHAR;

            lpdwBlockNumber = m_flexarea.PutData(  uiFileSize, uiType, memoInfo,
                                            ImportFileCallback, top, false );

            // Closed only on the normal path; an exception after opening skips this call.
            hInputFile.Close();

            if ( lpdwBlockNumber == 0 )
            {
                _RDDError(m_flexarea);
                fRet = false;
            }
        }
        catch (Exception e)
        {
            m_flexarea.Error( FlexFile.FLEX_ERR.ERR_OPEN, FlexFile.FLEXAPI_ERR.E_OPEN_FAILED, FlexFile.FLEXAPI_ERR.E_IMPORTFILE, e);
            _RDDError(m_flexarea);
            fRet = false;
        }
        
        return fRet;
    }

    /// <summary>
    /// Carries the output stream and file name into the static export callback through the
    /// FlexArea's user-data argument.
    /// </summary>
    private class ExportFilePassThru
    {
        public ExportFilePassThru()
        {}
        internal object          lpa;
        internal FileStream      hOutputFile;
        internal string           lpszOutputFilename;
    }
    
    /// <summary>
    /// Called by FlexArea.GetData to drain ulDataLength bytes into the output stream in chunks of
    /// up to FILE_XFER_BUFFERSIZE. A failed FlexArea Read or a stream write exception sets a
    /// FlexArea error and returns false. The type argument is not used.
    /// </summary>
    private static bool ExportFileCallback(FlexFile.FlexArea SrcArea, uint ulDataLength, FlexFile.FPT_DATATYPES type, object lpUserData)
    {
        byte[] Buffer;
        uint uiReadBytes;
        FileStream hOutputFile;
        bool fRet;
        ExportFilePassThru top = (ExportFilePassThru) lpUserData;

        fRet = true;

        hOutputFile = top.hOutputFile;

        Buffer = new byte[FILE_XFER_BUFFERSIZE];
        while ( ulDataLength > 0 )
        {
            uiReadBytes = FILE_XFER_BUFFERSIZE;
            if ( ulDataLength < uiReadBytes )
                uiReadBytes = ulDataLength;
            if ( SrcArea.Read( Buffer, uiReadBytes ) )
            {
                try
                {
                    hOutputFile.Write(Buffer, 0, (int)uiReadBytes);
                }
                catch (Exception e)
                {
                    SrcArea.Error( FlexFile.FLEX_ERR.ERR_WRITE, FlexFile.FLEXAPI_ERR.E_WRITE_FAILED, FlexFile.FLEXAPI_ERR.E_EXPORTFILECALLBACK, e );
                    fRet = false;
                    break;
                }
                ulDataLength -= uiReadBytes;
            }
            else
            {
                SrcArea.Error( FlexFile.FLEX_ERR.ERR_READ, FlexFile.FLEXAPI_ERR.E_READ_FAILED, FlexFile.FLEXAPI_ERR.E_EXPORTFILECALLBACK, null );
                fRet = false;
                break;
            }
        }

        return fRet;
    }

    /// <summary>
    /// Writes the value at memoinfo to a file. In lossy mode an existing file is appended to and a
    /// missing one is created. In every other mode the file is created or truncated. GetData
    /// streams the bytes through ExportFileCallback, and the handle is closed afterwards.
    /// </summary>
    private bool _ExportFile(FlexFile.DBFMemoInfo memoinfo, string lpbFile, DBInfo wExportMode)
    {
        bool fRet = true;
        ExportFilePassThru top;
        FileStream lpbHandle;
        FlexFile.FLEXAPI_ERR ErrorCode = FlexFile.FLEXAPI_ERR.E_NOERROR;

        fRet = true;

        if ( wExportMode == DBInfo.DB_FF_MEMOEXPORTLOSSY )
        {
            // Appending requires opening the existing file through _OpenFile and seeking to its
            // end before the callback writes.
            if ( File.Exists(lpbFile) )
            {
                lpbHandle = _OpenFile(ref lpbFile);
                
                if ( lpbHandle != null )
                    lpbHandle.Seek(0, SeekOrigin.End);
                else
                    ErrorCode = FlexFile.FLEXAPI_ERR.E_OPEN_FAILED;
            }
            else
            {
                // FileMode.Create makes a new file, or truncates one that appears between the
                // existence check and this call.
                lpbHandle = new FileStream(lpbFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None, FILE_XFER_BUFFERSIZE, FileOptions.RandomAccess);
                if ( lpbHandle == null )
                    ErrorCode = FlexFile.FLEXAPI_ERR.E_CREATE_FAILED;
            }
        }
        else
        {
            // Store mode and every other mode replace any existing file content.
            lpbHandle = new FileStream(lpbFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None, FILE_XFER_BUFFERSIZE, FileOptions.RandomAccess);
            if ( lpbHandle == null )
                ErrorCode = FlexFile.FLEXAPI_ERR.E_CREATE_FAILED;
        }

        if ( lpbHandle == null )
        {
            m_flexarea.Error( FlexFile.FLEX_ERR.ERR_OPEN, ErrorCode, FlexFile.FLEXAPI_ERR.E_EXPORTFILE, null );
            _RDDError(m_flexarea);
            fRet = false;
        }
        else
        {
            top = new ExportFilePassThru();

            top.lpa = this;
            top.hOutputFile = lpbHandle;
            top.lpszOutputFilename = lpbFile;

            // GetData drives ExportFileCallback, passing the output stream through the
            // ExportFilePassThru object.
            if ( ! m_flexarea.GetData(memoinfo, ExportFileCallback, top) )
            {
                _RDDError(m_flexarea);
                fRet = false;
            }

            // The output file is closed after both success and failure of GetData, so a partial
            // export stays on disk.
            lpbHandle.Close();
        }

        return fRet;
    }
}
}
