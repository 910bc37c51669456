/*
 * Installs a set of dependencies using the location and settings carried by the install context.
 */
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Engine.Models;

namespace Calretec.ProductSelector.UI.Engine.DependencyInstallers
{
    public interface IDependencyInstaller
    {
        void InstallAll(InstallationDependencyInformation[] dependencies, InstallContext installationContext);
    }
}
