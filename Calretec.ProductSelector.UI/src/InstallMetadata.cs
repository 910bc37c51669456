/*
 * Settable holder for an InstallationType, implementing IInstallMetadata.
 */
using Calretec.ProductSelector.UI.Engine.Models;

namespace Calretec.ProductSelector.UI
{
    public class InstallMetadata : IInstallMetadata
    {
        public InstallationType InstallationType { get; set; }
    }
}
