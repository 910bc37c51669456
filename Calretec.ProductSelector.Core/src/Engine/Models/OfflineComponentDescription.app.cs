/*
 * A ComponentDescription built from a name, a version string parsed into a VersionNumber, and the
 * path of a local installer zip file.
 */
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.Core.Engine.Models;

public sealed class OfflineComponentDescription : ComponentDescription
{
    public OfflineComponentDescription(
        string name,
        string version,
        string zipFilePath)
    {
        Name = name;
        Version = new VersionNumber(version);
        InstallerZipFilePath = zipFilePath;
    }

    public string InstallerZipFilePath { get; }
}
