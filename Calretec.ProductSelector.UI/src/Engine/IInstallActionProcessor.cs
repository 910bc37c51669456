/*
 * Contract for running the install and uninstall actions described by an InstallActionContext from
 * the installer contracts.
 */
using Calretec.ProductSelector.InstallerContracts;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IInstallActionProcessor
    {
        void ExecuteInstall(InstallActionContext context);

        void ExecuteUninstall(InstallActionContext context);
    }
}
