/*
 * Declares the numeric codes that the FlexFile layer works with: compression kinds, detailed error
 * and function identifiers, and the general error codes that FlexAPIError reports. The numbers
 * matter as well as the names, because FlexAPIError passes FLEXAPI_ERR and FLEX_ERR values on as
 * unsigned integers.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace LansaLin.FlexFile
{
	 #region Enums

	/// <summary>
	/// The members are listed out of numeric order. The first two take 0 and 1 implicitly, the rest
	/// have explicit values, and COMP_UNKNOWN is -1.
	/// </summary>
	public enum COMPTYPE
	{
		COMP_DEFAULT,
		COMP_NONE,
		COMP_LZ	= 5,
		COMP_UNKNOWN = -1,
		COMP_SPEED = 2,
		COMP_SCREEN = 4,
		COMP_CUSTOM = 6,
		COMP_OLD_LZ = 52
	}

	/// <summary>
	/// From E_NOERROR = 2000 on, each member without an initializer is one more than the member
	/// before it. So E_NOERROR_FUNC is 2001, E_COMPTYPE_NOT_SUP is 2005 and E_ZAP is 2170, below
	/// FLFERR_IO_BASE, so no value repeats. Adding, removing or moving a member in that run
	/// renumbers everything after it. GetDesc matches by name and is unaffected, but anything that
	/// compares raw numbers is affected.
	/// </summary>
	public enum FLEXAPI_ERR
	{
		/// <summary>
		/// Has no GetDesc case, so it is described as "Unknown Error SubCode".
		/// </summary>
		E_SUCCESSFUL_OPERATION=0,
		E_NOERROR = 2000,
		E_NOERROR_FUNC,
		E_RETRY_OPERATION,
		E_DEFAULT_OPERATION,
		E_BREAK_OPERATION,

		E_COMPTYPE_NOT_SUP,
		E_CORRUPTION_DETECTED,
		E_CREATE_FAILED,
		E_DATA_WRITTEN_BY_32BIT_SYSTEM,
		E_DUPLICATE_ALIAS,
		E_ELEMS_GREATERTHAN_LEN,
		E_ENGINE,
		E_EXPAND_FAILED,
		E_INTERNAL_ERROR,
		E_INVALID_ALIAS,
		E_INVALID_API_TOKEN,
		E_INVALID_CLASSNAME,
		E_INVALID_COMP_TYPE,
		E_INVALID_CONTAINER,
		E_INVALID_DATA_TYPE,
		E_INVALID_DBF_HDR,
		E_INVALID_FLEXITEM,
		E_INVALID_FOR_BUF,
		E_INVALID_LENGTH,
		E_INVALID_PARAM,
		E_INVALID_RDD_TOKEN,
		E_INVALID_REC_SZ,
		E_LOCK_FAILED,
		E_LOCK_REQUIRED,
		E_MAX_AREAS_EXCEEDED,
		E_NO_FLEX_DRIVER,
		E_NO_OPEN_DBF,
		E_NO_OPEN_DBV,
		E_NUMOVERFLOW,
		E_OBJECT_STORE_NOT_SUPPORTED,
		E_OPEN_FAILED,
		E_OUT_OF_MEMORY,
		E_PARM_TYPE_ERROR,
		E_POKE_DATA_TYPE,
		E_POKE_STRING_TOO_LONG,
		E_READONLY,
		E_READ_FAILED,
		E_STRING_TOO_LONG,
		E_TEMPNAME_FAILED,
		E_TOO_FEW_PARAMS,
		E_UNKNOWN_TRY_CATCH,
		E_WALK_CORRUPTION,
		E_WRITE_FAILED,
		E_WRONG_VERSION_OF_FUNC,

		/// <summary>
		/// From here on the members name functions rather than errors; GetDesc turns them into
		/// function names for the eErrFunc part of the description.
		/// </summary>
		E_ALIAS,
		E_APPEND,
		E_BEGIN,
		E_BLOBDIRECTEXPORT,
		E_BLOBDIRECTPUT,
		E_BLOBROOTPUT,
		E_BLOBGET,
		E_BLOCKSIZE,
		E_CHECKBUFFER,
		E_CLIPPERGETMEMODATA,
		E_CLIPPERPUTMEMODATA,
		E_CLOSE,
		E_CMPFILE,
		E_CMPSTR,
		E_CMPTYPE,
		E_COMMIT,
		E_COMPFILE,
		E_COMPFILEBYNAME,
		E_COMPLZ,
		E_COMPSTRING,
		E_CONVERTFLEX2TOPTOKEN,
		E_COPYDATAPROC,
		E_CPP_REPLACE,
		E_CPP_RETRIEVE,
		E_CREATE,
		E_CREATEMEMFILE,
		E_DBV2DBV,
		E_DELETE,
		E_ENCRYPT,
		E_ENGINE_FUNC,
		E_ENLARGESTACK,
		E_EXPANDSTRING,
		E_EXPFILE,
		E_EXPORTFILE,
		E_EXPORTFILECALLBACK,
		E_EXPSTR,
		E_EXTENDEDOPEN,
		E_FILE2VLF,
		E_FILEBLANK,
		E_FILEEXPORT,
		E_FILEIMPORT,
		E_FILENAME,
		E_FILLBUF2,
		E_FLEXARRAYGET,
		E_FLEXBLOBDIRECTEXPORT,
		E_FLEXBLOBDIRECTGET,
		E_FLEXBLOBDIRECTIMPORT,
		E_FLEXBLOBDIRECTLEN,
		E_FLEXBLOBDIRECTPUT,
		E_FLEXBLOBDIRECTTYPE,
		E_FLEXBLOBINFO,
		E_FLEXBLOBOPEN,
		E_FLEXCREATE,
		E_FLEXDATAINIT,
		E_FLEXGETMEMODATA,
		E_FLEXINFO,
		E_FLEXOPEN,
		E_FLEXOPENMEMFILE,
		E_FLEXPUTMEMODATA,
		E_FLEXPUTVALUE,
		E_FLEXRDDERROR,
		E_FLUSHBUF,
		E_GENERICGETDATAPROC,
		E_GENERICPUTDATAPROC,
		E_GETCOMPRESSEDDATAFILE,
		E_GETCOMPRESSEDSTRING,
		E_GETCOMPTYPE,
		E_GETDATA,
		E_GETDATALEN,
		E_GETMEMODATACALLBACK,
		E_IMPORTFILE,
		E_IMPORTFILECALLBACK,
		E_INCREMENTSTREAMIDX,
		E_INSERTAPIAREA,
		E_INTEGRITY,
		E_LEN,
		E_MAPBUFONINRECORD,
		E_MEASURE,
		E_MEMOGET,
		E_MEMOPUT,
		E_OPEN,
		E_OPENDBV,
		E_OPENMEMOFILE,
		E_POKE,
		E_PTR,
		E_PUTDATA,
		E_QRY_DBF,
		E_QRY_DBV,
		E_QRY_GEN,
		E_QRY_STR,
		E_RDDERROR,
		E_READARRAY,
		E_READFLEXHEADER,
		E_RECOVER,
		E_RECOVERED,
		E_REFILLBUF,
		E_REPLACE,
		E_RETRIEVE,
		E_SELECT,
		E_SETCMP,
		E_SETUPINRECORD,
		E_STORESTRING,
		E_STUFF,
		E_TEMPNAME,
		E_TOPLOCK,
		E_TOPPTR,
		E_TOPUNLOCK,
		E_UNKNOWN_FUNC,
		E_USE,
		E_VHANDLE,
		E_VLF2FILE,
		E_VOGETMEMODATA,
		E_VO_REPLACE,
		E_VO_RETRIEVE,
		E_VOPUTMEMODATA,
		E_VX_RETRIEVE,
		E_WALKDBV,
		E_WRITEFLEXHEADER,
		E_WRITENEWHEADERS,
		E_XPPGETMEMODATA,
		E_XPPPUTMEMODATA,
		E_ZAP,

		/// <summary>
		/// Subcodes of the FoxPro memo driver (DBFCDX), 3000 plus the number in the name.
		/// </summary>
		FLFERR_IO_BASE = 3000,
		FLFERR_PARAM_INVALID_003 = 3003,
		FLFERR_UNSUPPORTED_013 = 3013,
		FLFERR_OPEN_015 = 3015,
		FLFERR_CREATE_FILE_017 = 3017,
		FLFERR_OUT_OF_MEMORY_020 = 3020,
		FLFERR_READ_FILE_023 = 3023,
		FLFERR_WRITE_FILE_026 = 3026,
		FLFERR_CREATE_038 = 3038,
		FLFERR_OPEN_039 = 3039,
		FLFERR_OPEN_040 = 3040,
		FLFERR_EXPORT_041 = 3041,
		FLFERR_CREATE_043 = 3043,
		FLFERR_WRITE_048 = 3048,
		FLFERR_OS_052 = 3052,
		/// <summary>
		/// These two sit at 3100 and 3101, outside the 3000-plus-number pattern of the members
		/// above.
		/// </summary>
		FLFERR_UNSUPPORTED = 3100,
		FLFERR_OUT_OF_MEMORY = 3101
	}

	/// <summary>
	/// Backed by uint so that FlexAPIError can cast a value straight to GenCode. Values are not in
	/// numeric order, and several names share a value.
	/// </summary>
	public enum FLEX_ERR : uint
	{
		ERR_NOERROR = 0,
		ERR_NOTABLE = 35,		//No open table
		ERR_CREATE = 20,		//Create Error
		ERR_OPEN = 21,			//Open Error
		ERR_READ = 23,			//Read Error
		ERR_WRITE = 24,			//Write Error
		ERR_READONLY = 39,		//Attempt to write to a readonly file
		ERR_EXCLREQUIRED = 37,	//Exclusive open required
		ERR_CORRUPT = 32,		//Data corruption
		ERR_LOCKFAILED = 45,	//Lock failed
		ERR_ALLOCFAILED = 11,	//Out of memory
		ERR_BADDATATYPE = 33,	//Bad data type for function
		ERR_STROVERFLOW = 3,	//String overflow
		ERR_NUMOVERFLOW = 4,	//Numeric overflow
		ERR_UNSUPPORTED = 30,	//Not supported

		// Codes of the FoxPro memo driver (DBFCDX), given as the general codes they report.
		FLS_ERR_FOXOPEN = ERR_OPEN,
		/// <summary>
		/// FLS_ERR_DBTREAD and FLS_ERR_MEMOREAD are both 23, the same as ERR_READ. A switch over
		/// FLEX_ERR can therefore hold only one case for the three names, and ToString may return
		/// any of them.
		/// </summary>
		FLS_ERR_DBTREAD = ERR_READ,
		FLS_ERR_MEMOREAD = ERR_READ,
		FLS_ERR_DBTWRITE = ERR_WRITE,
		/// <summary>
		/// The value 1 is used by no other member.
		/// </summary>
		FLS_ERR_FIELDSPEC = 1,	//Argument error
		FLS_ERR_INTERNAL = ERR_CORRUPT,

		/// <summary>
		/// 101 and 102 lie above every error code listed before them.
		/// </summary>
		ERR_CANDEFAULT = 101,	//Can continue by substitution default
		ERR_CANRETRY = 102		//Can retry operation
	}

	#endregion
}
