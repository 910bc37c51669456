using System;
using System.IO;
using System.Text;
using System.Reflection;
#if XSHARP
using XSharp;
#endif

namespace LansaLin
{
    // /**********************************************************************************\
    // * Class:       DBFBLOB
    // *
    // * Prefix:      blob
    // \**********************************************************************************/
    /// <summary>
    /// DBF/FoxPro BLOB Datatable
    /// </summary>
    public class DBFBLOB : RDDBase
    {
        #region consts
        const string MEMOEXT = ".DBV";
        const string RDDNAME = "DBFBLOB";
        const int FILE_XFER_BUFFERSIZE = 4096;
        #endregion consts

        #region ivars
        private FileStream m_dbt = null;
        LansaLin.FlexFile.FlexArea m_flexarea = null;
        string m_szDrivername;
        private bool m_disposed = false;
        private Encoding m_encoding = null;
        #endregion ivars

        #region constructor
        /// <summary>
        /// DBF/FoxPro BLOB Datatable
        /// </summary>
        public DBFBLOB () {
            // VODBSrv_Ctor
            m_flexarea = null;
            m_szDrivername = RDDNAME;
        }
        #endregion constructor

        #region virtual method overrides

        /// <summary>
        /// Initialize the instance variables
        /// </summary>
        private bool _InitIvars() {
            // VODBSrv_InitIVars
            bool fRetVal = true;
            m_flexarea = new LansaLin.FlexFile.FlexArea(RT_ErrInfo);
            uint codepageWin = m_fAnsi ? RT_WinCodePage : RT_DosCodePage;
            if (RT_RddCodePage != 0) {
                codepageWin = RT_RddCodePage;
            }
            m_encoding = Encoding.GetEncoding((int)codepageWin);

            if (m_flexarea == null) {
                m_flexarea = null;
                fRetVal = false; 
            }
            return fRetVal;
        }
        /// <summary>
        /// Flush the currently accumulated transaction buffer from memory to disk 
        /// for the file area.
        /// </summary>
        /// <returns>True when everything is written otherwise false</returns>
        public override bool Flush() {
            if (m_flexarea != null) {
                m_flexarea.Flush();
            }
            return true;
        }
		
        /// <summary>
        /// Get area information
        /// </summary>
        /// <param name="uiOrdinal">Ordinal related to the kind of information</param>
        /// <param name="lpitm">Reference to the requested information</param>
        /// <returns>description</returns>
        public override bool Info (DBInfo uiOrdinal, ref object lpitm)
        {
            // VODBINFO
            bool fRetVal;
            bool fHandled = false;
            fRetVal = true;

            // reset previous FlexAPI Errors
            if (m_flexarea != null) {
                m_flexarea.ResetFlexError();
            }

            // check for special AreaInfo
            if (uiOrdinal == (DBInfo)102) {
                // 'DBI_ASSEMBLYVERSION', 
                object[] attribs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyVersionAttribute), false);
                if (attribs.Length > 0) {
                    AssemblyVersionAttribute version = (AssemblyVersionAttribute)attribs[0];
                    lpitm = version.Version;
                }
                else {
                    base.Info(uiOrdinal,ref lpitm);
                }
                return true;
            }

            if (!fHandled && m_flexarea != null) {
                fHandled = true;
                switch (uiOrdinal) {
                    case DBInfo.DBI_CANDELETE:  // 2:
                        lpitm = false;
                        break;
                                
                    case DBInfo.DBI_FULLPATH:   // 24
                    // YES, the path
                        lpitm = m_memoName;
                        break;
                                
                    case DBInfo.DBI_HANDLE:	    // 23
                    // return the handle
                        lpitm = m_flexarea.FileHandle;
                        break;
		                
                    case DBInfo.DBI_Integrity:	  // 40
                    // report back on what INTEGRITY the file was opened
                        lpitm = m_flexarea.Integrity();
                        break;
                        
                    case DBInfo.DBI_AbandonIndexes:  // 43
                        // destroy any indexes we have
                        m_flexarea.AbandonIndexes();
                        break;

                    case DBInfo.DBI_BLOB_DIRECT_GET: // 215
                        // get the indicated memo data
                        fRetVal = _BlobDirectGet(m_flexarea, ref lpitm);
                        break;

                    case DBInfo.DBI_BLOB_DIRECT_PUT: // 214
                        // create a new memo block
                        fRetVal = _BlobDirectPut(m_flexarea, ref lpitm);
                        break;

                    case DBInfo.DBI_BLOB_DIRECT_TYPE: // 222
                        // return the type of blob
                        fRetVal = _BlobDirectType(m_flexarea, ref lpitm);
                        break;

                    case DBInfo.DBI_BLOB_DIRECT_LEN: // 223
                        // return the length of blob
                        fRetVal = _BlobDirectLen(m_flexarea, ref lpitm);
                        break;

                    case DBInfo.DBI_BLOB_DIRECT_EXPORT: // 217
                        // create a new file from the blob and save on the disk
                        fRetVal = _BlobDirectExport(m_flexarea, ref lpitm);
                        break;

                    case DBInfo.DBI_BLOB_DIRECT_IMPORT: // 218
                        // create a blob from a file in the disk
                        fRetVal = _BlobDirectImport(m_flexarea, ref lpitm);
                        break;

                    case DBInfo.DBI_BLOB_ROOT_GET: // 211
                        fRetVal = _BlobRootGet(m_flexarea, ref lpitm);
                        break;

                    case DBInfo.DBI_BLOB_ROOT_PUT: // 210
                        fRetVal = _BlobRootPut(m_flexarea, ref lpitm);
                        break;
                                        
                    case DBInfo.DBI_BLOB_ROOT_LOCK: // 212
                        // lock the blob root
                        bool fLock = false;
                        fRetVal = _BlobRootLock(ref fLock);
                        lpitm = fLock;
                        break;
                        
                    case DBInfo.DBI_BLOB_ROOT_UNLOCK: // 209
                        // unlock the blob root
                        bool fUnLock = false;
                        fRetVal = _BlobRootUnlock(ref fUnLock);
                        lpitm = fUnLock;
                        break;

                    case DBInfo.DBI_BLOB_GET:           // 213
                    // the following are CAVO blob extensions.
                    // I don't know what VO really needs here, since efficiently returning a
                    // blocks torn up pieces has no meaning.
                    case DBInfo.DBI_BLOB_PUT:		    // 216
                    case DBInfo.DBI_BLOB_REF:		    // 219
                    case DBInfo.DBI_BLOB_INFO:			// 220
                    case DBInfo.DBI_BLOB_INFO_TYPE:		// 221
                    default:
                        fHandled = false;			
                        break;
                }
            }

            if (!fHandled) {
                fRetVal = base.Info(uiOrdinal,ref lpitm);
            }
            else if (m_flexarea != null) {
                _RDDError(m_flexarea);
                fRetVal = true;
            }
            else {
                fRetVal = false;
            }
            return fRetVal;
        }

        /// <summary>
        /// SysName
        /// </summary>
        public override bool SysName(ref string name)
        {
            name = m_szDrivername;
            return true;
        }

        /// <summary>
        /// Zap
        /// </summary>
        public override bool Zap() {
            bool fRetVal = true;   // VODBSORT

            // a memo driver shouldn't ever call these ...
            if (!fRetVal && (m_flexarea != null)) {
                // reset previous FlexAPI Errors
                m_flexarea.ResetFlexError();
    
                fRetVal = m_flexarea.Zap();
                _RDDError( m_flexarea );
            }
            return fRetVal;
        }

        /// <summary>
        /// Close the file 
        /// </summary>
        public override bool Close()
        {
            bool fRetVal = true;
            
            if (m_flexarea != null) { // VODBSrv_Close
                m_flexarea.Close();
                fRetVal = !m_flexarea.IsError;
            }
            return fRetVal;
        }

        /// <summary>
        /// Release the resources of the area
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (!this.m_disposed)
            {
                if (disposing) {
                    // get rid of managed resources here
                    if (m_flexarea != null) {
                        m_flexarea.Dispose();
                        m_flexarea = null;
                    }
                }
                // and get rid of unmanaged resources
                m_disposed = true;
            }   
            base.Dispose (disposing);
        }
    #endregion // virtual method overrides

    #region ITransBlobDB method implementation
        /// <summary>
        /// Create a DBF memo. table
        /// </summary>
        /// <returns>description</returns>
        public override bool Create (DBOPENINFO lpdboi) {
            bool fRetVal;
            ushort wBlockSize = 0;
            fRetVal = true;

            m_memoName = Path.ChangeExtension( lpdboi.sName, lpdboi.sExt );

            fRetVal = _InitIvars();

            wBlockSize = 1;

            if (!Path.IsPathRooted(m_memoName)) {
                if (string.IsNullOrEmpty(RT_Default)) {
                    m_memoName = Path.GetFullPath(m_memoName);
                }
                else {
                    m_memoName = Path.Combine(RT_Default, m_memoName);
                }
            }

            // CreateMemo write the block size
            fRetVal = m_flexarea.Create( m_memoName, wBlockSize );
            if (!m_flexarea.IsError) {
                m_dbt = _OpenFile(ref m_memoName);
                fRetVal = m_flexarea.Open( m_dbt, m_memoName, lpdboi.sAlias, lpdboi.fReadOnly, lpdboi.fShared );
                if (fRetVal) {
                    fRetVal = base.Create( lpdboi );
                }
            }
            else {
                _RDDErrorRetry(m_flexarea);
                fRetVal = false;
            }

            if (!fRetVal) {
                // something didn't work out
                if (m_dbt != null) {
                    m_dbt.Close();
                    m_dbt = null;
                }
                m_memoName = null;
            }
            return fRetVal;
        }

        /// <summary>
        /// Create Fields
        /// </summary>
        /// <returns>description</returns>
        public override bool CreateFields(DBFFIELD[] fields)
        {
            SetupFields();
            // VODBSrv_CreateFields ...
            return true;
        }

        void SetupFields()
        {
		    SetFieldExtent( 1 );

            // This is a pretty awkward way to do this but there is gonna be only _one_ field in the file :-)
		    DBFFIELD field;
		    field = default(DBFFIELD);
		    field.fieldName = "NOFIELDS";
		    field.fieldLength = 1;
		    field.fieldType = DBFFIELD.FieldType.LOGICAL;
		    field.fieldAlias = field.fieldName;
		    field.fieldDecimals = 0;
		    AddField( ref field );
        }

        /// <summary>
        /// Open a DBF memo. table
        /// </summary>
        /// <returns>description</returns>
        public override bool Open(DBOPENINFO lpdboi)
        {
            bool fRetVal = true;
            m_memoName = Path.ChangeExtension( lpdboi.sName, lpdboi.sExt );

            _InitIvars();

            try {
                m_dbt = _OpenFile(ref m_memoName);
                fRetVal = m_flexarea.Open( m_dbt, m_memoName, m_alias, m_fReadOnly, m_fShared );
            }
            catch (Exception e) {
                m_flexarea.Error(FlexFile.FLEX_ERR.ERR_OPEN,
                        FlexFile.FLEXAPI_ERR.E_FLEXBLOBOPEN,
                        FlexFile.FLEXAPI_ERR.E_UNKNOWN_FUNC,
                        e);
                fRetVal = false;
            }
            SetupFields();
            return fRetVal;
        }

        internal FlexFile.FlexArea flexArea
        {
            get 
            {
                return m_flexarea;
            }
        }
        #endregion // ITransBlobDB method implementation

        #region BLOB Methods

        bool _VOGetMemoData(LansaLin.FlexFile.DBFMemoInfo memoinfo, long lStart, uint wLength, ref object lpitm)
        {
            byte[] p = null;
            bool fRetVal;
            string sReturn = null;
            uint wRead;
            object ppvData = null;

            fRetVal = m_flexarea.FlexGetMemoData(memoinfo, ref ppvData, lStart, wLength);
            if (fRetVal) {
                if (ppvData !=null) {
                    p = (byte[])ppvData;
                    wRead = (uint)p.Length;
                    sReturn = m_encoding.GetString(p, 0, (int)wRead);
                }
                else {
                    sReturn = "";
                }
            }
            lpitm = sReturn;  // VODB_ANSITOCLIPPER( pszReturn, lpitm );
            return fRetVal;
        }

        void _VOPutMemoData(object itmData, uint ulBlockNo, ref uint ulpNewBlockNumber, FlexFile.COMPTYPE compType, bool bAppend) {
            FlexFile.DBFMemoInfo memoInfo = new FlexFile.DBFMemoInfo(ulBlockNo);
            _VOPutMemoData(itmData, memoInfo, ref ulpNewBlockNumber, compType, bAppend);
        }
        void _VOPutMemoData(object itmData, FlexFile.DBFMemoInfo memoInfo, ref uint ulpNewBlockNumber,FlexFile.COMPTYPE compType,bool bAppend)
        {
            TypeCode tc = System.Type.GetTypeCode ( itmData.GetType() );
            if (tc == TypeCode.String) {
                string str = (string)itmData;
                int cb = m_encoding.GetByteCount(str);
				byte[] data = new byte[cb];
				m_encoding.GetBytes(str, 0, str.Length, data, 0);
	        	m_flexarea.FlexPutMemoData(data, memoInfo, ref ulpNewBlockNumber, compType, bAppend );
            }
            else
            {
	        	m_flexarea.FlexPutMemoData(itmData, memoInfo, ref ulpNewBlockNumber, compType, bAppend );
            }
        }
        #endregion // BLOB Methods

        #region Helper Routines
        private void _RDDError(FlexFile.FlexArea pFlexArea) {
            if (pFlexArea != null) {
                FlexFile.FlexAPIError err = pFlexArea.FlexError;
                if (err.IsError) {
                    err.ReportError(true,m_memoName);
                }
            }
        }

        private bool _RDDErrorRetry(FlexFile.FlexArea pFlexArea)
        {
            bool fRetVal= true;
            if (pFlexArea != null) {
                FlexFile.FlexAPIError err = pFlexArea.FlexError;
                if (err.IsError) {
                    err.ReportError(false,m_memoName);
                }
                fRetVal = false;
            }
            else {
                fRetVal = false;
            }
            return fRetVal;
        }

        bool _BlobDirectType(FlexFile.FlexArea lpFlexArea,ref object lpitmValue) 
        {
            char cType;
            switch (lpFlexArea.GetDataType((uint)lpitmValue)) {
                case FlexFile.FPT_DATATYPES.FPT_CHAR:
                case FlexFile.FPT_DATATYPES.FPT_COMP_CHAR:
                case FlexFile.FPT_DATATYPES.FPT_32BIT_CHAR:
                case FlexFile.FPT_DATATYPES.FPT_32BIT_COMP_CHAR:
                    cType = 'C';
                    break;

                case FlexFile.FPT_DATATYPES.FPT_16BIT_ARRAY:
                case FlexFile.FPT_DATATYPES.FPT_32BIT_ARRAY:
                    cType = 'A';
                    break;

                case FlexFile.FPT_DATATYPES.FPT_CL_OBJECT:
                case FlexFile.FPT_DATATYPES.FPT_32BIT_OBJECT:
                    cType = 'O';
                    break;

                case FlexFile.FPT_DATATYPES.FPT_NIL:
                    cType = 'U';
                    break;

                case FlexFile.FPT_DATATYPES.FPT_NODATA:
                    cType = '?';
                    break;

                case FlexFile.FPT_DATATYPES.FPT_ILLEGAL:
                case FlexFile.FPT_DATATYPES.FPT_OLEOBJECT:
                case FlexFile.FPT_DATATYPES.FPT_INDEXBLOCK:
                case FlexFile.FPT_DATATYPES.FPT_DELETED:
                default:
                    cType = 'E';
                    break;
            }
            lpitmValue = cType;
            return true;
        }

        bool _BlobDirectLen(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
        {
            uint block;
            block = ((uint)lpitmValue);
            lpitmValue = lpFlexArea.GetDataLen(block);
            return true;
        }

        bool _BlobDirectImport(FlexFile.FlexArea lpFlexArea, ref object lpitmValue) 
        {
            bool fRetVal = false;
            try {
                object[] parameters = (object[])lpitmValue;
                int dwBlockNumber = (int)parameters[0];
                string lpbFile = (string)parameters[1];

                uint newBlockNumber = 0;
                fRetVal = true;
                if (!String.IsNullOrEmpty(lpbFile))
                {
                    fRetVal = _ImportFile(lpbFile, ref newBlockNumber);
                    if (fRetVal && (dwBlockNumber != 0)) {
                        // free the old block
                        m_flexarea.Delete((uint)dwBlockNumber);
                    }
                }

                lpitmValue = newBlockNumber;
                return fRetVal;
            }
            catch (Exception e) {
                m_flexarea.Error(FlexFile.FLEX_ERR.ERR_OPEN,
                     FlexFile.FLEXAPI_ERR.E_OPENMEMOFILE,
                     FlexFile.FLEXAPI_ERR.E_UNKNOWN_FUNC,
                     e);
                fRetVal = false;
            } 
            return fRetVal;
        }

        bool _BlobDirectExport(FlexFile.FlexArea lpFlexArea, ref object lpitmValue) 
        {
            bool fRetVal = false;
            try {
                object[] parameters = (object[])lpitmValue;
                int block = (int)parameters[0];
                string filename = (string)parameters[1];
                DBInfo exportMode = (DBInfo)(int)parameters[2];
                    
                if (String.IsNullOrEmpty(filename) || ((exportMode != DBInfo.DBI_BLOB_DIRECT_CREATE) && (exportMode != DBInfo.DBI_BLOB_DIRECT_APPEND))) {
                    m_flexarea.Error(FlexFile.FLEX_ERR.ERR_BADDATATYPE,
                            FlexFile.FLEXAPI_ERR.E_INVALID_PARAM,
                            FlexFile.FLEXAPI_ERR.E_BLOBDIRECTEXPORT);
                }
                else {
                    LansaLin.FlexFile.DBFMemoInfo memo = new LansaLin.FlexFile.DBFMemoInfo((uint)block);
                    fRetVal = _ExportFile(memo, filename, exportMode);
                }
            }
            catch (Exception e) {
                m_flexarea.Error(FlexFile.FLEX_ERR.ERR_OPEN,
                     FlexFile.FLEXAPI_ERR.E_OPENMEMOFILE,
                     FlexFile.FLEXAPI_ERR.E_UNKNOWN_FUNC,
                     e);
                fRetVal = false;
            } 
            lpitmValue = fRetVal;
            return fRetVal;
        }
		
        bool _BlobDirectGet(FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
        {
            bool fRetVal = true;
            try {
                object[] parameters = (object[])lpitmValue;
                int wBufferType = (int)parameters[0];
                int offset = (int)parameters[1];
                int wLength = (int)parameters[2];
                LansaLin.FlexFile.DBFMemoInfo memo = new LansaLin.FlexFile.DBFMemoInfo((uint)wBufferType);
                fRetVal = _VOGetMemoData(memo, (uint)offset, (uint)wLength, ref lpitmValue);
                _RDDErrorRetry(m_flexarea);
            } catch (Exception e) {
                m_flexarea.Error(FlexFile.FLEX_ERR.ERR_OPEN,
                        FlexFile.FLEXAPI_ERR.E_OPENMEMOFILE,
                        FlexFile.FLEXAPI_ERR.E_UNKNOWN_FUNC,
                        e);
                fRetVal = false;
            } 
            return fRetVal;
        }
		
        bool _BlobDirectPut(FlexFile.FlexArea lpFlexArea, ref object lpitmValue) 
        {
            uint ulBlockNo = 0;
            bool fRetVal = true;

            try {
                object[] parameters = (object[])lpitmValue;
                int wBufferType = (int)parameters[0];
                object data = parameters[1];
                _VOPutMemoData(data,(uint)wBufferType, ref ulBlockNo, m_flexarea.CompMode, false);
                fRetVal = !m_flexarea.IsError;
                _RDDErrorRetry(m_flexarea);
                lpitmValue = ulBlockNo;
            } catch (Exception e) {
                m_flexarea.Error(FlexFile.FLEX_ERR.ERR_OPEN,
                        FlexFile.FLEXAPI_ERR.E_BLOBDIRECTPUT,
                        FlexFile.FLEXAPI_ERR.E_BLOBDIRECTPUT,
                        e);
                fRetVal = false;
            } 
            return fRetVal;
        }

        bool _BlobRootGet( FlexFile.FlexArea lpFlexArea, ref object lpitmValue)
        {
            uint ulRoot;
            bool fRetVal = true;

            ulRoot = lpFlexArea.Root;
            if (ulRoot == 0) {
                // has no root
                lpitmValue = null;
            }
            else {
                LansaLin.FlexFile.DBFMemoInfo memo = new LansaLin.FlexFile.DBFMemoInfo(ulRoot);
                fRetVal = _VOGetMemoData(memo,0,0,ref lpitmValue);
            }
            _RDDError(lpFlexArea);
            return fRetVal;
        }

        bool _BlobRootPut(FlexFile.FlexArea lpFlexArea, ref object lpitmValue) 
        {
            uint block = 0;
            bool fRetVal = true;

            try {

                fRetVal = true;

                do {
                // stored new
            	    _VOPutMemoData(lpitmValue, lpFlexArea.Root, ref block, lpFlexArea.CompMode, false);
                    fRetVal = !m_flexarea.IsError;
                }
                while (_RDDErrorRetry(flexArea) && (!fRetVal));

                if (fRetVal ) {
                    // not to put the block with lock, for alignment issues
                    fRetVal = lpFlexArea.RootPut( block);
                    if (!fRetVal) {
                        _RDDError(flexArea);
                    }
                }
                lpitmValue = fRetVal;
            } catch (Exception e) {
                lpFlexArea.Error(FlexFile.FLEX_ERR.ERR_WRITE,
                       FlexFile.FLEXAPI_ERR.E_BLOBDIRECTPUT,
                       FlexFile.FLEXAPI_ERR.E_BLOBDIRECTPUT,
                       e);
            }
            return fRetVal;
        }
		
        bool _BlobRootLock(ref bool lpitmValue) 
        {
            lpitmValue = m_flexarea.RootLock();
            return true;
        }
		
        bool _BlobRootUnlock(ref bool lpitmValue)
        {
            m_flexarea.RootUnlock();
            lpitmValue = true;
            return true;
        }
        #endregion // Helper Routines

        #region FPT File Handling

        class ImportFilePassThru {
            internal object lpa;
            internal FileStream hInputFile;
            internal string lpszFileName;
        }

        static bool ImportFileCallback(FlexFile.FlexArea DestArea, uint ulDataLength,object lpUserData)
        {
            byte[] buffer;
            uint ulActual;
            FileStream f;
            bool fRetVal;
            ImportFilePassThru passThru = (ImportFilePassThru)lpUserData;
            fRetVal = true;
            f = passThru.hInputFile;

            buffer = new byte[FILE_XFER_BUFFERSIZE];
            if (buffer == null) {
                DestArea.Error(FlexFile.FLEX_ERR.ERR_ALLOCFAILED,
                    FlexFile.FLEXAPI_ERR.E_OUT_OF_MEMORY,
                    FlexFile.FLEXAPI_ERR.E_IMPORTFILECALLBACK,
                    null);
                fRetVal = false;
            }
            else {
                while (ulDataLength > 0) {
                    ulActual = FILE_XFER_BUFFERSIZE;
                    if (ulDataLength < ulActual) {
                        ulActual = ulDataLength;
                    }

                    if (f.Read(buffer, 0, (int)ulActual) == ulActual) {
                        if (!DestArea.Write(buffer,ulActual)) {
                            DestArea.Error(FlexFile.FLEX_ERR.ERR_WRITE,
                                    FlexFile.FLEXAPI_ERR.E_WRITE_FAILED,
                                    FlexFile.FLEXAPI_ERR.E_IMPORTFILECALLBACK,
                                    null);
                            fRetVal = false;
                            break;
                        }
                }
                else {
                        // I found a problem reading from the input file
                        DestArea.Error(FlexFile.FLEX_ERR.ERR_READ,
                                FlexFile.FLEXAPI_ERR.E_READ_FAILED,
                                FlexFile.FLEXAPI_ERR.E_IMPORTFILECALLBACK,
                                null);
                        fRetVal = false;
                        break;
                    }
                    ulDataLength -= ulActual;
                }
            }
            return fRetVal;
        }

        bool _ImportFile(string lpbFile, ref uint lpdwBlockNumber)
        {
            bool fRetVal = true;
            fRetVal = true;
            try {

                //**************************************************
                //
                // open the file
                //
                //**************************************************

                uint ulLength;
                FileStream io_oDescriptor = _OpenFile( ref lpbFile  );

                ImportFilePassThru passThru = new ImportFilePassThru();
                passThru.lpa = this;
                passThru.hInputFile = io_oDescriptor;
                passThru.lpszFileName = lpbFile;

                ulLength = (uint)io_oDescriptor.Length;
                LansaLin.FlexFile.DBFMemoInfo memoInfo = new LansaLin.FlexFile.DBFMemoInfo(0);
                LansaLin.FlexFile.FPT_DATATYPES dataType;
                if (ulLength > 65535) {
                    dataType = LansaLin.FlexFile.FPT_DATATYPES.FPT_32BIT_CHAR;
                }
                else {
                    dataType = LansaLin.FlexFile.FPT_DATATYPES.FPT_CHAR;
                }

                lpdwBlockNumber =  m_flexarea.PutData(ulLength, dataType,memoInfo 
                    , new FlexFile.FlexArea.PUTDATAPROC(ImportFileCallback), passThru, false);

                io_oDescriptor.Close();


                if (lpdwBlockNumber == 0) {
                    _RDDError(m_flexarea);
                    fRetVal = false;
                }
            } catch (Exception e) {
                m_flexarea.Error(FlexFile.FLEX_ERR.ERR_OPEN,
                    FlexFile.FLEXAPI_ERR.E_OPEN_FAILED,
                    FlexFile.FLEXAPI_ERR.E_IMPORTFILE,
                    e);
                _RDDError(m_flexarea);
                fRetVal = false;
            }
            return fRetVal;
        }

        class ExportFilePassThru {
            internal object lpa;
            internal FileStream hOutputFile;
            internal string lpszOutputFilename;
        }

        static bool ExportFileCallback(FlexFile.FlexArea SrcArea
            , uint ulDataLength
            , FlexFile.FPT_DATATYPES type
            , object lpUserData)
        {
            byte[] dataSrc;
            uint	ulActual;
            FileStream fDestFile;
            bool fRetVal;

            ExportFilePassThru passThru = (ExportFilePassThru)lpUserData;
            fRetVal = true;
            DBFBLOB lpa = (DBFBLOB)passThru.lpa;
            fDestFile = passThru.hOutputFile;

            dataSrc = new byte[FILE_XFER_BUFFERSIZE];

            while (ulDataLength > 0) {
                ulActual = FILE_XFER_BUFFERSIZE;
                if (ulDataLength < ulActual) {
                    ulActual = ulDataLength;
                }

                if (SrcArea.Read(dataSrc,ulActual)) {
                    try {
                        fDestFile.Write(dataSrc, 0, (int)(ulActual));
                        fRetVal = true;
                    } catch (Exception e) {
                        fRetVal = false;
                        SrcArea.Error(FlexFile.FLEX_ERR.ERR_WRITE,
                                     FlexFile.FLEXAPI_ERR.E_WRITE_FAILED,
                                     FlexFile.FLEXAPI_ERR.E_EXPORTFILECALLBACK,
                                     e);
                    }
                    if (fRetVal) {
                        ulDataLength -= ulActual;
                        continue;
                    }
                    else {
                        // some kind of error
                        fRetVal = false;
                        break;
                    }
                }
                else {
                    // I found a problem reading from the memo file
                    SrcArea.Error(FlexFile.FLEX_ERR.ERR_READ,
                             FlexFile.FLEXAPI_ERR.E_READ_FAILED,
                             FlexFile.FLEXAPI_ERR.E_EXPORTFILECALLBACK,
                             null);
                    fRetVal = false;
                    break;
                }



            }
            return fRetVal;
        }

        bool _ExportFile(FlexFile.DBFMemoInfo memoinfo, string lpbFile, DBInfo wExportMode)
        {
            bool fRetVal = true;
            ExportFilePassThru passThru;
            FileStream fDestFile;

            FlexFile.FLEXAPI_ERR exportError = FlexFile.FLEXAPI_ERR.E_NOERROR;
            fRetVal = true;
            if (wExportMode == DBInfo.DBI_BLOB_DIRECT_APPEND) {
                if (File.Exists(lpbFile)) {
                    fDestFile = _OpenFile(ref lpbFile);
                    if (fDestFile != null) {
                        fDestFile.Seek(0,SeekOrigin.End);
                    }
                    else {
                        exportError = FlexFile.FLEXAPI_ERR.E_OPEN_FAILED;
                    }

                }
                else {
                    fDestFile = new FileStream(lpbFile,FileMode.Create,FileAccess.ReadWrite,FileShare.None,FILE_XFER_BUFFERSIZE,FileOptions.RandomAccess);
                    if (fDestFile == null) {
                        exportError = FlexFile.FLEXAPI_ERR.E_CREATE_FAILED;
                    }
                }
            }
            else {
                fDestFile = new FileStream(lpbFile,FileMode.Create,FileAccess.ReadWrite,FileShare.None,FILE_XFER_BUFFERSIZE,FileOptions.RandomAccess);
                if (fDestFile == null) {
                    exportError = FlexFile.FLEXAPI_ERR.E_CREATE_FAILED;
                }
            }

            if (fDestFile == null) {
                m_flexarea.Error(FlexFile.FLEX_ERR.ERR_OPEN,
                     exportError,FlexFile.FLEXAPI_ERR.E_EXPORTFILE,null);
                _RDDError(m_flexarea);
                fRetVal = false;
            }
            else {
                passThru = new ExportFilePassThru();
                passThru.lpa = this;
                passThru.hOutputFile = fDestFile;
                passThru.lpszOutputFilename = lpbFile;

                if (!m_flexarea.GetData(  memoinfo
                            ,new FlexFile.FlexArea.GETDATAPROC(ExportFileCallback)
                            ,passThru)) {
                    _RDDError(m_flexarea);
                    fRetVal = false;
                }

                fDestFile.Close();

            }
            return fRetVal;
        }
        #endregion // FPT File Handling
    } // dbfblob
}
