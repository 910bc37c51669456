/*
 * Contract for code run around installation: an integer order for each install phase, plus
 * pre-install, post-install and uninstall hooks that each take an InstallActionContext.
 */
using Calretec.ProductSelector.InstallerContracts;

namespace Calretec.ProductSelector.InstallerContracts
{
    public interface IInstallAction
    {
        int PreInstallExecutionOrder { get; }
        int PostInstallExecutionOrder { get; }
        void OnPreInstall(InstallActionContext context);
        void OnPostInstall(InstallActionContext context);
        void OnUninstall(InstallActionContext context);
    }
}
