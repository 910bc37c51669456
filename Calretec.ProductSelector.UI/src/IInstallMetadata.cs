/*
 * Metadata view that exposes the installation type served by a registered component.
 */
using Calretec.ProductSelector.UI.Engine.Models;

namespace Calretec.ProductSelector.UI
{
    public interface IInstallMetadata
    {
        InstallationType InstallationType { get; }
    }
}
