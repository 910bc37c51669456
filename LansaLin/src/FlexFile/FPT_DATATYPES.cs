using System;

namespace LansaLin.FlexFile
{
	/// <summary>
	/// Flaggs and Datatypes to use in FPT-Filees
	/// </summary>
	public enum FPT_DATATYPES
	{
		/// <summary>
		/// Placeholeder for codeblock pointer in Memofile
		/// </summary>
		FPT_CHAR=1,	
		/// <summary>
		/// Placeholeder for Object ptr in Memofile (not used)
		/// </summary>
		FPT_OLEOBJECT=2,		
		/// <summary>
		/// Block is an Indexblock
		/// </summary>
		FPT_INDEXBLOCK=1000,	
		/// <summary>
		/// Block is marked as deleted
		/// </summary>
		FPT_DELETED=1001,		
		/// <summary>
		/// Block contains an array of 16bit short values
		/// </summary>
		FPT_16BIT_ARRAY=1002,	
		/// <summary>
		/// Block contains a RuntimeObject (not implemented)
		/// </summary>
		FPT_CL_OBJECT=1003,	
		/// <summary>
		/// Block contains an array of 32bit long values
		/// </summary>
		FPT_32BIT_ARRAY=1004,
		/// <summary>
		/// Block contains a binary serialized object
		/// </summary>
		FPT_32BIT_OBJECT=1005,	
		/// <summary>
		/// Block contains NULL
		/// </summary>
		FPT_NIL=1006,		
		/// <summary>
		/// Block contains a TRUE-Indicator
		/// </summary>
		FPT_TRUE=1007,		
		/// <summary>
		/// Block contains a FALSE-Indicator 
		/// </summary>
		FPT_FALSE=1008,		
		/// <summary>
		/// Block contains a Julian Date
		/// </summary>
		FPT_JDATE=1009,
		/// <summary>
		/// Block contains a signed char
		/// </summary>
		FPT_SCHAR=1010,
		/// <summary>
		/// Block contains an unsigned char
		/// </summary>
		FPT_UCHAR=1011,
		/// <summary>
		/// Block contains a signed short
		/// </summary>
		FPT_SSHORT=1012,
		/// <summary>
		/// Block contains an unsigned short
		/// </summary>
		FPT_USHORT=1013,
		/// <summary>
		/// Block contains a signed long
		/// </summary>
		FPT_SLONG=1014,
		/// <summary>
		/// Block contains an unsigned long
		/// </summary>
		FPT_ULONG=1015,
		/// <summary>
		/// Block contains a float value
		/// </summary>
		FPT_DOUBLE=1016,
		/// <summary>
		/// Block contains a long float value
		/// </summary>
		FPT_LDOUBLE=1017,	
		/// <summary>
		/// Block contains a compressed (TStr(n)-Structure) charactervalue
		/// </summary>
		FPT_COMP_CHAR=1018,	
		/// <summary>
		/// Block contains a 32bit charactervalue
		/// </summary>
		FPT_32BIT_CHAR=1019,	
		/// <summary>
		/// Block contains a compressed charactervalue
		/// </summary>
		FPT_32BIT_COMP_CHAR=1020,	

		//Various Datatypes (new with bitmap files)
		//neccesary for indexfiles
		/// <summary>
		/// Block contains a double aliased as dItem
		/// </summary>
		FPT_DOUBLE_ITEM=10000,
		/// <summary>
		/// Block contains a logicval
		/// </summary>
		FPT_LOGICAL=10001,
		/// <summary>
		/// Block contains an Emptystring
		/// </summary>
		FPT_EMPTYSTRING=10002,
		/// <summary>
		/// The Block does not contain any data. it may be just a placeholder
		/// </summary>
		FPT_NODATA=0,
		/// <summary>
		/// Block contains data of an unknown datatype
		/// </summary>		
		FPT_UNKNOWNTYPE=0,
		/// <summary>
		/// Block contains data with an illegal datatype
		/// </summary>		
		FPT_ILLEGAL=-1,		
		/// <summary>
		/// Names the FoxPro memo driver (DBFCDX) uses: a FoxPro text block (type 1) is FPT_CHAR,
		/// an object block (type 2) FPT_OLEOBJECT, no data FPT_NODATA; the rest have their own codes.
		/// </summary>
		FPT_TEXT=FPT_CHAR,
		FPT_GEN=FPT_OLEOBJECT,
		FPT_NONE=FPT_NODATA,
		FPT_PICTURE=2000,
		FPT_MEMO=2001,
		FPT_TEXT_92=2002,
		FPT_TEXT_OVL=2003,
		FPT_BLOB_OVL=2004,
		FPT_UDT=2005,
		FPT_BLOB=2006,
		FPT_GEN_OVL=2007,
		FPT_VERSNUM=2008,
		FPT_TOTBLOB=2009,
		FPT_OLE_OVL=2010,
				
	}//END ENUM FPT_DATATYPES
}
