/*
 * Collects one pending error of the FlexFile layer and hands it to the runtime's error record.
 * Callers pick a SetError overload. Each overload calls Reset first and then records three things:
 * a general code from FLEX_ERR, a detailed subcode from FLEXAPI_ERR, and a readable text that
 * MakeDesc assembles from GetDesc lookups. ReportError later copies all of this into State.ErrInfo
 * and resets again, so each recorded error is reported at most once. IsError tells whether an
 * error is pending, and a general code of ERR_NOERROR means none is.
 */
using System;
using System.Runtime.InteropServices;
using Sytarix.Runtime;

namespace LansaLin.FlexFile
{
	/// <summary>
	/// An instance holds at most one error at a time, because every SetError overload discards the
	/// previous error before recording the new one.
	/// </summary>
	public class FlexAPIError
	{
		// Fields
		private ErrorInfo m_errInfo;
		/// <summary>
		/// Operating-system code passed on as OsCode; the constructor and Reset set it to 0, and
		/// none of the SetError overloads changes it.
		/// </summary>
		private uint m_sOsCode;
		/// <summary>
		/// Passed on as a uint; the constructor and Reset set it to Recoverable.
		/// </summary>
		private Severity m_sSeverity;
		/// <summary>
		/// General code that decides whether an error is pending: IsError and ReportError both
		/// treat ERR_NOERROR (0) as no error.
		/// </summary>
		private FLEX_ERR m_eGenCode;
		/// <summary>
		/// Detailed FLEXAPI_ERR code, passed on as SubCode; the one- and two-argument SetError
		/// always store E_INTERNAL_ERROR here.
		/// </summary>
		private FLEXAPI_ERR m_eSubCode;
		/// <summary>
		/// Subsystem name sent with every report; it is set once in the constructor and kept across
		/// Reset.
		/// </summary>
		private string m_ucpSubSystem;
		/// <summary>
		/// Readable text built by MakeDesc when an error is set, passed on as the runtime's
		/// Operation.
		/// </summary>
		private string m_ucpOperation;
		/// <summary>
		/// File name that ReportError falls back to when its caller passes none; the three-argument
		/// MakeDesc appends it to the text when it is not null.
		/// </summary>
		private string m_ucpFileName;
		/// <summary>
		/// Set only by the four-argument SetError. Reset clears it, so it does not stay attached
		/// to later errors set through the other overloads.
		/// </summary>
		private Exception m_Exception;

		#region Constructors and Destructors
		/// <summary>
		/// Starts in the same no-error state that Reset produces, and adds the subsystem name,
		/// which Reset keeps.
		/// </summary>
		public FlexAPIError(ErrorInfo errInfo)
		{
			m_errInfo = errInfo;
			m_sSeverity = Severity.Recoverable;
			m_eGenCode = FLEX_ERR.ERR_NOERROR;
			m_sOsCode = 0;
			m_eSubCode = FLEXAPI_ERR.E_NOERROR;
			m_ucpSubSystem = unchecked("FLEXFILE");
			m_ucpOperation = null;
			m_ucpFileName = null;
		}

		/// <summary>
		/// Returns the object to the "no error" state that IsError and ReportError test for. The
		/// subsystem is left as it is.
		/// </summary>
		public void Reset()
		{
			m_sSeverity = Severity.Recoverable;
			m_eGenCode = FLEX_ERR.ERR_NOERROR;
			m_sOsCode = 0;
			m_eSubCode = FLEXAPI_ERR.E_NOERROR;
			m_ucpOperation = null;
			m_ucpFileName = null;
			m_Exception = null;
		}

		/// <summary>
		/// True once a SetError call has stored a general code other than ERR_NOERROR, until
		/// ReportError or Reset clears it. If ERR_NOERROR is passed as the general code to the
		/// three- or four-argument SetError, this stays false and ReportError writes nothing.
		/// </summary>
		public bool IsError
		{
			get
			{
				return !(m_eGenCode == FLEX_ERR.ERR_NOERROR);
			}
		}

		/// <summary>
		/// Records an internal error with no caller message, so the description ends in "; Message:
		/// No Message".
		/// </summary>
		public void SetError(FLEXAPI_ERR eErrFunc)
		{
			SetError(eErrFunc, unchecked("No Message"));
		}

		/// <summary>
		/// Records an internal error whatever the caller describes: the general code is always
		/// ERR_UNSUPPORTED and the subcode always E_INTERNAL_ERROR, so eErrFunc and cpMsg appear
		/// only in the text. For example, eErrFunc E_OPEN with cpMsg "bad path" gives "Internal
		/// Error:; Originated in function: Open; Message: bad path".
		/// </summary>
		public void SetError(FLEXAPI_ERR eErrFunc, string cpMsg)
		{
			// Clears the earlier error first, so that no operation text, file name or exception
			// from it stays attached to this one.
			Reset();

			m_eGenCode = FLEX_ERR.ERR_UNSUPPORTED;
			m_eSubCode = FLEXAPI_ERR.E_INTERNAL_ERROR;
			m_ucpOperation = MakeDesc(FLEXAPI_ERR.E_INTERNAL_ERROR, eErrFunc, cpMsg);
		}

		/// <summary>
		/// Records an error with a general code and subcode chosen by the caller; eErrFunc names
		/// the function where it happened. For example, ERR_OPEN, E_OPEN_FAILED and E_FLEXOPEN
		/// store general code 21, subcode E_OPEN_FAILED and the text "Error opening file; In
		/// Function: FlexOpen".
		/// </summary>
		public void SetError(FLEX_ERR eGenCode, FLEXAPI_ERR eErrNo, FLEXAPI_ERR eErrFunc)
		{
			Reset();

			m_eGenCode = eGenCode;
			m_eSubCode = eErrNo;
			m_ucpOperation = MakeDesc(eErrNo, eErrFunc);
		}

		/// <summary>
		/// Stores the same codes and text as the three-argument form, plus the exception that
		/// ReportError passes on as InnerExcept.
		/// </summary>
		public void SetError(FLEX_ERR eGenCode, FLEXAPI_ERR eFlexErrNo, FLEXAPI_ERR eErrFunc, Exception e)
		{
			Reset();

			m_eGenCode = eGenCode;
			m_eSubCode = eFlexErrNo;
			m_ucpOperation = MakeDesc(eFlexErrNo, eErrFunc);
			m_Exception = e;
		}

		/// <summary>
		/// Publishes the pending error into State.ErrInfo and then clears it. bCanRetry becomes
		/// CanRetry, while CanDefault is always set to true and CanSubstitute to false.
		/// </summary>
		public void ReportError(bool bCanRetry, string sFileName)
		{
			// A zero general code is ERR_NOERROR, so nothing is written and the stored state,
			// including any file name, is left as it is.
			if((uint) m_eGenCode == 0)
				return;               //No error to report

			ErrorInfo errInfo = State.ErrInfo;
			errInfo.SubSystem = m_ucpSubSystem;
			errInfo.SubCode = (uint) m_eSubCode;
			errInfo.GenCode = (uint) m_eGenCode;
			errInfo.OsCode = m_sOsCode;
			errInfo.Severity = (uint) m_sSeverity;
			errInfo.CanDefault = true;
			errInfo.CanRetry = bCanRetry;
			errInfo.CanSubstitute = false;
			// Null unless the four-argument SetError recorded an exception.
			errInfo.InnerExcept = m_Exception;
			errInfo.Operation = m_ucpOperation;

			// A non-empty sFileName wins. When it is null or empty, the stored m_ucpFileName is
			// used instead, which may itself be null.
			if(string.IsNullOrEmpty(sFileName))
				errInfo.FileName = m_ucpFileName;
			else
				errInfo.FileName = sFileName;

			// Clearing after the report means that a second ReportError call without a new
			// SetError returns at the zero check above.
			Reset();
		}

		#endregion


		/// <summary>
		/// Maps a FLEXAPI_ERR value to text. Error subcodes give a sentence and function
		/// identifiers give the function's name. Any value without a case, such as
		/// E_SUCCESSFUL_OPERATION, E_RETRY_OPERATION, E_INVALID_CONTAINER or the 3000-range FLFERR
		/// codes, gives "Unknown Error SubCode". Both MakeDesc overloads call it once for the error
		/// and once for the function.
		/// </summary>
		private string GetDesc(FLEXAPI_ERR eFlexErrNo)
		{
			switch (eFlexErrNo)
			{
				case FLEXAPI_ERR.E_COMPTYPE_NOT_SUP:
					return unchecked("Compression type is not supported");
				case FLEXAPI_ERR.E_CORRUPTION_DETECTED:
					return unchecked("Corruption detected in memo-file");
				case FLEXAPI_ERR.E_CREATE_FAILED:
					return unchecked("Error creating file");
				case FLEXAPI_ERR.E_DUPLICATE_ALIAS:
					return unchecked("Duplicate alias");
				case FLEXAPI_ERR.E_ELEMS_GREATERTHAN_LEN:
					return unchecked("Array is too large (or nested too deep) to be saved");
				case FLEXAPI_ERR.E_ENGINE:
					return unchecked("Error occured in engine");
				case FLEXAPI_ERR.E_EXPAND_FAILED:
					return unchecked("De-compression failed");
				case FLEXAPI_ERR.E_INTERNAL_ERROR:
					// This text already ends in a colon, so the two-argument MakeDesc produces
					// "Internal Error:;" directly before its next part.
					return unchecked("Internal Error:");
				case FLEXAPI_ERR.E_INVALID_ALIAS:
					return unchecked("Invalid alias");
				case FLEXAPI_ERR.E_INVALID_API_TOKEN:
					return unchecked("Invalid six byte pointer string");
				case FLEXAPI_ERR.E_INVALID_CLASSNAME:
					return unchecked("Invalid classname");
				case FLEXAPI_ERR.E_INVALID_COMP_TYPE:
					return unchecked("Illegal compression type");
				case FLEXAPI_ERR.E_INVALID_DATA_TYPE:
					return unchecked("Type not supported by FlexFile");
				case FLEXAPI_ERR.E_INVALID_DBF_HDR:
					return unchecked("Invalid DBF header");
				case FLEXAPI_ERR.E_INVALID_FOR_BUF:
					return unchecked("Invalid 'look for' string");
				case FLEXAPI_ERR.E_INVALID_LENGTH:
					return unchecked("Invalid length");
				case FLEXAPI_ERR.E_INVALID_PARAM:
					return unchecked("Invalid parameter passed");
				case FLEXAPI_ERR.E_INVALID_REC_SZ:
					return unchecked("Invalid DBF record length");
				case FLEXAPI_ERR.E_INVALID_RDD_TOKEN:
					return unchecked("Invalid DBF memo field");
				case FLEXAPI_ERR.E_LOCK_REQUIRED:
					return unchecked("Attempt to write without obtaining a lock");
				case FLEXAPI_ERR.E_LOCK_FAILED:
					return unchecked("Required Lock Failed");
				case FLEXAPI_ERR.E_MAX_AREAS_EXCEEDED:
					return unchecked("Max 255 DBVs exceeded");
				case FLEXAPI_ERR.E_NOERROR:
					return unchecked("No error code set");
				case FLEXAPI_ERR.E_NO_FLEX_DRIVER:
					return unchecked("No FlexFile driver present");
				case FLEXAPI_ERR.E_NO_OPEN_DBV:
					return unchecked("No memo-file open in selected area");
				case FLEXAPI_ERR.E_NO_OPEN_DBF:
					return unchecked("No DBF open");
				case FLEXAPI_ERR.E_NUMOVERFLOW:
					return unchecked("Numeric type being retrieved has overflow value");
				case FLEXAPI_ERR.E_OBJECT_STORE_NOT_SUPPORTED:
					return unchecked("Storing objects is not supported in this version");
				case FLEXAPI_ERR.E_OPEN_FAILED:
					return unchecked("Error opening file");
				case FLEXAPI_ERR.E_OUT_OF_MEMORY:
					return unchecked("Out of Memory");
				case FLEXAPI_ERR.E_PARM_TYPE_ERROR:
					return unchecked("Parameter passed of wrong type");
				case FLEXAPI_ERR.E_POKE_DATA_TYPE:
					return unchecked("V_POKE() can only poke into uncompressed character data");
				case FLEXAPI_ERR.E_POKE_STRING_TOO_LONG:
					return unchecked("V_POKE() string too long");
				case FLEXAPI_ERR.E_READ_FAILED:
					return unchecked("Read Failed");
				case FLEXAPI_ERR.E_READONLY:
					return unchecked("Attempt to write to a readonly file");
				case FLEXAPI_ERR.E_STRING_TOO_LONG:
					return unchecked("Attempt to read string larger than 65k");
				case FLEXAPI_ERR.E_TEMPNAME_FAILED:
					return unchecked("Could not create a temporary file");
				case FLEXAPI_ERR.E_TOO_FEW_PARAMS:
					return unchecked("Too few parameters for function");
				case FLEXAPI_ERR.E_UNKNOWN_TRY_CATCH:
					return unchecked("An unhandled try/catch exception occurred");
				case FLEXAPI_ERR.E_WALK_CORRUPTION:
					return unchecked("Memo-file corruption.  File should be rebuilt!");
				case FLEXAPI_ERR.E_WRITE_FAILED:
					return unchecked("Write Failed");
				case FLEXAPI_ERR.E_WRONG_VERSION_OF_FUNC:
					return unchecked("Wrong version of SetupInRecord()");
				case FLEXAPI_ERR.E_DATA_WRITTEN_BY_32BIT_SYSTEM:
					return unchecked("Data written by 32 bit system cannot be read by 16 bit system");
				case FLEXAPI_ERR.E_ALIAS:
					return unchecked("Alias");
				case FLEXAPI_ERR.E_APPEND:
					return unchecked("Append");
				case FLEXAPI_ERR.E_BEGIN:
					return unchecked("Begin");
				case FLEXAPI_ERR.E_BLOBDIRECTEXPORT:
					return unchecked("BlobDirectExport");
				case FLEXAPI_ERR.E_BLOBDIRECTPUT:
					return unchecked("BlobDirectPut");
				case FLEXAPI_ERR.E_BLOBROOTPUT:
					return unchecked("BlobRootPut");
				case FLEXAPI_ERR.E_BLOBGET:
					return unchecked("BlobGet");
				case FLEXAPI_ERR.E_BLOCKSIZE:
					return unchecked("BlockSize");
				case FLEXAPI_ERR.E_CHECKBUFFER:
					return unchecked("CheckBuffer");
				case FLEXAPI_ERR.E_CLOSE:
					return unchecked("Close");
				case FLEXAPI_ERR.E_CMPFILE:
					return unchecked("CmpFile");
				case FLEXAPI_ERR.E_CMPSTR:
					return unchecked("CmpStr");
				case FLEXAPI_ERR.E_CMPTYPE:
					return unchecked("CmpType");
				case FLEXAPI_ERR.E_COMPSTRING:
					return unchecked("CompString");
				case FLEXAPI_ERR.E_COMPFILE:
					return unchecked("CompFile");
				case FLEXAPI_ERR.E_COMPFILEBYNAME:
					return unchecked("CompFileByName");
				case FLEXAPI_ERR.E_COMPLZ:
					return unchecked("CompLZ");
				case FLEXAPI_ERR.E_CONVERTFLEX2TOPTOKEN:
					return unchecked("ConvertFlex2TopToken");
				case FLEXAPI_ERR.E_COPYDATAPROC:
					return unchecked("CopyDataProc");
				case FLEXAPI_ERR.E_CPP_RETRIEVE:
					return unchecked("FlexFile::Retrieve");
				case FLEXAPI_ERR.E_CPP_REPLACE:
					return unchecked("FlexFile::Replace");
				case FLEXAPI_ERR.E_CREATE:
					return unchecked("Create");
				case FLEXAPI_ERR.E_CREATEMEMFILE:
					return unchecked("CreatMemFile");
				case FLEXAPI_ERR.E_COMMIT:
					return unchecked("Commit");
				case FLEXAPI_ERR.E_DBV2DBV:
					return unchecked("Dbv2Dbv");
				case FLEXAPI_ERR.E_DELETE:
					return unchecked("Delete");
				case FLEXAPI_ERR.E_ENCRYPT:
					return unchecked("Encrypt");
				case FLEXAPI_ERR.E_ENGINE_FUNC:
					return unchecked("Engine Function");
				case FLEXAPI_ERR.E_ENLARGESTACK:
					return unchecked("EnlargeStack");
				case FLEXAPI_ERR.E_EXPANDSTRING:
					return unchecked("ExpandString");
				case FLEXAPI_ERR.E_EXPFILE:
					return unchecked("ExpFile");
				case FLEXAPI_ERR.E_EXPORTFILE:
					return unchecked("ExportFile");
				case FLEXAPI_ERR.E_EXPORTFILECALLBACK:
					return unchecked("ExportFileCallBack");
				case FLEXAPI_ERR.E_EXPSTR:
					return unchecked("ExpStr");
				case FLEXAPI_ERR.E_EXTENDEDOPEN:
					return unchecked("ExtendedOpen");
				case FLEXAPI_ERR.E_FILE2VLF:
					return unchecked("File2Vlf");
				case FLEXAPI_ERR.E_FILEBLANK:
					return unchecked("FileBlank");
				case FLEXAPI_ERR.E_FILEEXPORT:
					return unchecked("FileExport");
				case FLEXAPI_ERR.E_FILEIMPORT:
					return unchecked("FileImport");
				case FLEXAPI_ERR.E_FILENAME:
					return unchecked("FileName");
				case FLEXAPI_ERR.E_FILLBUF2:
					return unchecked("FillBuf2");
				case FLEXAPI_ERR.E_FLEXARRAYGET:
					return unchecked("FlexArrayGet");
				case FLEXAPI_ERR.E_FLEXBLOBDIRECTEXPORT:
					return unchecked("FlexBlobDirectExport");
				case FLEXAPI_ERR.E_FLEXBLOBDIRECTGET:
					return unchecked("FlexBlobDirectGet");
				case FLEXAPI_ERR.E_FLEXBLOBDIRECTIMPORT:
					return unchecked("FlexBlobDirectImport");
				case FLEXAPI_ERR.E_FLEXBLOBDIRECTLEN:
					return unchecked("FlexBlobDirectLen");
				case FLEXAPI_ERR.E_FLEXBLOBDIRECTPUT:
					return unchecked("FlexBlobDirectPut");
				case FLEXAPI_ERR.E_FLEXBLOBDIRECTTYPE:
					return unchecked("FlexBlobDirectType");
				case FLEXAPI_ERR.E_FLEXBLOBINFO:
					return unchecked("FlexBlobInfo");
				case FLEXAPI_ERR.E_FLEXBLOBOPEN:
					return unchecked("FlexBlobOpen");
				case FLEXAPI_ERR.E_FLEXCREATE:
					return unchecked("FlexCreate");
				case FLEXAPI_ERR.E_FLEXDATAINIT:
					return unchecked("FlexDataInit");
				case FLEXAPI_ERR.E_FLEXGETMEMODATA:
					return unchecked("FlexGetMemoData");
				case FLEXAPI_ERR.E_CLIPPERGETMEMODATA:
					return unchecked("ClipperGetMemoData");
				case FLEXAPI_ERR.E_FLEXINFO:
					return unchecked("FlexInfo");
				case FLEXAPI_ERR.E_FLEXOPEN:
					return unchecked("FlexOpen");
				case FLEXAPI_ERR.E_FLEXOPENMEMFILE:
					return unchecked("FlexOpenMemFile");
				case FLEXAPI_ERR.E_FLEXPUTMEMODATA:
					return unchecked("FlexPutMemoData");
				case FLEXAPI_ERR.E_XPPPUTMEMODATA:
					return unchecked("XPPPutMemoData");
				case FLEXAPI_ERR.E_VOPUTMEMODATA:
					return unchecked("VOPutMemoData");
				case FLEXAPI_ERR.E_CLIPPERPUTMEMODATA:
					return unchecked("ClipperPutMemoData");
				case FLEXAPI_ERR.E_FLEXPUTVALUE:
					return unchecked("FlexPutValue");
				case FLEXAPI_ERR.E_FLUSHBUF:
					return unchecked("FlushBuf");
				case FLEXAPI_ERR.E_FLEXRDDERROR:
					return unchecked("FlexRDDError");
				case FLEXAPI_ERR.E_GENERICGETDATAPROC:
					return unchecked("GenericGetDataProc");
				case FLEXAPI_ERR.E_GENERICPUTDATAPROC:
					return unchecked("GenericPutDataProc");
				case FLEXAPI_ERR.E_GETCOMPRESSEDDATAFILE:
					return unchecked("GetCompressedDataFile");
				case FLEXAPI_ERR.E_GETCOMPRESSEDSTRING:
					return unchecked("GetCompressedString");
				case FLEXAPI_ERR.E_GETCOMPTYPE:
					return unchecked("GetCompType");
				case FLEXAPI_ERR.E_GETDATA:
					return unchecked("GetData");
				case FLEXAPI_ERR.E_GETDATALEN:
					return unchecked("GetDataLen");
				case FLEXAPI_ERR.E_GETMEMODATACALLBACK:
					return unchecked("GetMemoDataCallBack");
				case FLEXAPI_ERR.E_INCREMENTSTREAMIDX:
					return unchecked("IncrementStreamIdx");
				case FLEXAPI_ERR.E_IMPORTFILE:
					return unchecked("ImportFile");
				case FLEXAPI_ERR.E_IMPORTFILECALLBACK:
					return unchecked("ImportFileCallBack");
				case FLEXAPI_ERR.E_INSERTAPIAREA:
					return unchecked("InsertAPIArea");
				case FLEXAPI_ERR.E_INTEGRITY:
					return unchecked("Integrity");
				case FLEXAPI_ERR.E_LEN:
					return unchecked("Len");
				case FLEXAPI_ERR.E_MAPBUFONINRECORD:
					return unchecked("MapBufOnInRecord");
				case FLEXAPI_ERR.E_MEASURE:
					return unchecked("Measure");
				case FLEXAPI_ERR.E_MEMOGET:
					return unchecked("MemoGet");
				case FLEXAPI_ERR.E_MEMOPUT:
					return unchecked("MemoPut");
				case FLEXAPI_ERR.E_NOERROR_FUNC:
					return unchecked("Unknown Function Name");
				case FLEXAPI_ERR.E_OPEN:
					return unchecked("Open");
				case FLEXAPI_ERR.E_OPENDBV:
					return unchecked("OpenDbv");
				case FLEXAPI_ERR.E_OPENMEMOFILE:
					return unchecked("OpenMemoFile");
				case FLEXAPI_ERR.E_POKE:
					return unchecked("Poke");
				case FLEXAPI_ERR.E_PTR:
					return unchecked("Ptr");
				case FLEXAPI_ERR.E_PUTDATA:
					return unchecked("PutData");
				case FLEXAPI_ERR.E_QRY_STR:
					return unchecked("QryStr");
				case FLEXAPI_ERR.E_QRY_GEN:
					return unchecked("QryGen");
				case FLEXAPI_ERR.E_QRY_DBF:
					return unchecked("QryDbf");
				case FLEXAPI_ERR.E_QRY_DBV:
					return unchecked("QryDbv");
				case FLEXAPI_ERR.E_RDDERROR:
					return unchecked("RDDError");
				case FLEXAPI_ERR.E_READARRAY:
					return unchecked("ReadArray");
				case FLEXAPI_ERR.E_READFLEXHEADER:
					return unchecked("ReadFlexHeader");
				case FLEXAPI_ERR.E_RECOVER:
					return unchecked("Recover");
				case FLEXAPI_ERR.E_RECOVERED:
					return unchecked("Recovered");
				case FLEXAPI_ERR.E_REFILLBUF:
					return unchecked("RefillBuf");
				case FLEXAPI_ERR.E_REPLACE:
					return unchecked("Replace");
				case FLEXAPI_ERR.E_RETRIEVE:
					return unchecked("Retrieve");
				case FLEXAPI_ERR.E_SELECT:
					return unchecked("Select");
				case FLEXAPI_ERR.E_SETCMP:
					return unchecked("SetCmp");
				case FLEXAPI_ERR.E_SETUPINRECORD:
					return unchecked("SetupInRecord");
				case FLEXAPI_ERR.E_STORESTRING:
					return unchecked("StoreString");
				case FLEXAPI_ERR.E_STUFF:
					return unchecked("Stuff");
				case FLEXAPI_ERR.E_TEMPNAME:
					return unchecked("TempName");
				case FLEXAPI_ERR.E_TOPLOCK:
					return unchecked("TopLock");
				case FLEXAPI_ERR.E_TOPPTR:
					return unchecked("TopPtr");
				case FLEXAPI_ERR.E_TOPUNLOCK:
					return unchecked("TopUnLock");
				// E_UNKNOWN_FUNC is the value that the two-argument MakeDesc tests to leave out
				// the function part entirely.
				case FLEXAPI_ERR.E_UNKNOWN_FUNC:
					return unchecked("");
				case FLEXAPI_ERR.E_USE:
					return unchecked("Use");
				case FLEXAPI_ERR.E_VHANDLE:
					return unchecked("Handle");
				case FLEXAPI_ERR.E_VLF2FILE:
					return unchecked("VLF2File");
				case FLEXAPI_ERR.E_VOGETMEMODATA:
					return unchecked("VOGetMemoData");
				case FLEXAPI_ERR.E_VO_REPLACE:
					return unchecked("v_VO_Replace");
				case FLEXAPI_ERR.E_VO_RETRIEVE:
					return unchecked("v_VO_Retrieve");
				case FLEXAPI_ERR.E_VX_RETRIEVE:
					return unchecked("vx_Retrieve");
				case FLEXAPI_ERR.E_WALKDBV:
					return unchecked("WalkDbv");
				case FLEXAPI_ERR.E_WRITEFLEXHEADER:
					return unchecked("WriteFlexHeader");
				case FLEXAPI_ERR.E_WRITENEWHEADERS:
					return unchecked("WriteNewHeaders");
				case FLEXAPI_ERR.E_XPPGETMEMODATA:
					return unchecked("XPPGetMemoData");
				case FLEXAPI_ERR.E_ZAP:
					return unchecked("Zap");
				default:
					return unchecked("Unknown Error SubCode");
			}
		}

		/// <summary>
		/// Builds the text for the three- and four-argument SetError in this order: the error text,
		/// "; In Function: ", the function text, then "; Related file: " with m_ucpFileName when
		/// that field is not null. Unlike the other overload, it has no message part and always
		/// includes the function, even for E_UNKNOWN_FUNC.
		/// </summary>
		private string MakeDesc(FLEXAPI_ERR eFlexErrNo, FLEXAPI_ERR eErrFunc)
		{
			string cpRet;
			string cpFrom = unchecked("; In Function: ");
			string cpFile = unchecked("; Related file: ");

			cpRet = GetDesc(eFlexErrNo) + cpFrom + GetDesc(eErrFunc);

			if(m_ucpFileName != null)
				cpRet = cpRet + cpFile + m_ucpFileName;

			return cpRet;
		}

		/// <summary>
		/// Builds the text for internal errors: the GetDesc text of the subcode, then the function
		/// part unless eErrFunc is E_UNKNOWN_FUNC, then "; Message: " and cpMsg. No file name is
		/// added. For example, E_UNKNOWN_FUNC with cpMsg "x" gives "Internal Error:; Message: x".
		/// </summary>
		private string MakeDesc(FLEXAPI_ERR eFlexErrNo, FLEXAPI_ERR eErrFunc, string cpMsg)
		{
			string cpRet;
			string cpFrom = unchecked("; Originated in function: ");
			string cpMessage = unchecked("; Message: ");

			cpRet = GetDesc(eFlexErrNo);
			if (eErrFunc != FLEXAPI_ERR.E_UNKNOWN_FUNC)
				cpRet = cpRet + cpFrom + GetDesc(eErrFunc);

			// A null cpMsg concatenates as an empty string, so the text then ends in "; Message:
			// ".
			cpRet = cpRet + cpMessage + cpMsg;

			return cpRet;
		}
	}
}
