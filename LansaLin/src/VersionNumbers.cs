#pragma warning disable 1591

#pragma warning restore 1591
/// <summary>
/// Sytarix Version Text
/// </summary>
internal class VersionNumbers
{
    /// <summary>
    /// Assembly Version - MAJOR.MINOR.BUILD.REVISION identifying a specific
    /// source build.
    /// NOTE: THIS VALUE MUST BE IN SYNC WITH THE RDDUTIL FILEVERSIONSTRING!
    /// </summary>
    internal const string AssemblyVersion = "2.0.208.0";

    /// <summary>
    /// AssemblyFileVersion
    /// </summary>
    internal const string AssemblyFileVersion = "2.0.208.0";

    /// <summary>
    /// RDDBaseAssemblyVersion is used to by RDDCore to determine compatability
    /// NOTE: THIS VALUE MUST MATCH THE MAJOR.MINOR PORTIONS OF THE RDDCORE ASSEMBLY VERSION!
    /// </summary>
    internal const string RDDBaseAssemblyVersion = "2.0.208.0";

    /// <summary>
    /// Copyright text requirement from Calvavex
    /// </summary>
    internal const string CopyRight = "Copyright (c) 2004-2011 Calvavex, Inc. Example City, USA";

    /// <summary>
    /// Web Site of Community
    /// </summary>
    internal const string WebSite = "http://www.community-site.example";

    /// <summary>
	/// Registry key for installed path
	/// </summary>
	internal const string REG_KEY = @"HKEY_LOCAL_MACHINE\Software\Calvavex\Sytarix.NET\2.0";

	/// <summary>
    /// Registry key for installed path in dev version
    /// </summary>
    internal const string REG_KEY_DEV = @"HKEY_LOCAL_MACHINE\Software\Calvavex\Sytarix.NET_Dev";

    /// <summary>
    /// Sytarix error message constant declarations
    /// </summary>
	internal const string REGKEYCORRUPT = "Registry key '{0}' is missing or damaged.  Please run a repair install of Sytarix.NET.";
    /// <summary>
    /// Sytarix error message constant declarations
    /// </summary>
    internal const string INSTALLPATH = "Installpath";
}
