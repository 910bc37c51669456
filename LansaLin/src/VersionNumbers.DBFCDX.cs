using System;

internal class VersionNumbers
{
	/// <summary>
	/// Const values are copied into each use at compile time, so changing one needs a rebuild of
	/// the code that reads it.
	/// </summary>
	internal const global::System.String AssemblyVersion = "2.0.208.0" ;
	internal const global::System.String AssemblyFileVersion = "2.0.208.0" ;
	internal const global::System.String RDDBaseAssemblyVersion = "2.0.208.0" ;
	internal const global::System.String CopyRight = "Copyright (c) 2004-2011 Example Data Tools, Inc. Springfield USA" ;
	internal const global::System.String WebSite = "http://www.dbtools.example" ;
	internal const global::System.String REG_KEY	= @"HKEY_LOCAL_MACHINE\Software\Calvavex\Sytarix.NET\2.0"  ;
	internal const global::System.String REG_KEY_DEV	= @"HKEY_LOCAL_MACHINE\Software\Calvavex\Sytarix.NET_Dev"  ;
	/// <summary>
	/// The {0} slot takes a registry key path through string.Format.
	/// </summary>
	internal const global::System.String REGKEYCORRUPT	= "Registry key '{0}' is missing or damaged.  Please run a repair install of Sytarix.NET." ;
	internal const global::System.String INSTALLPATH	= "Installpath"  ;
}
