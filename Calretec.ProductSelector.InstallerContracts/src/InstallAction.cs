/*
 * Do-nothing base for IInstallAction: both execution orders return 0 and every hook is an empty
 * virtual method, so a subclass overrides only what it needs.
 */
namespace Calretec.ProductSelector.InstallerContracts
{
    public class InstallAction : IInstallAction
    {
        /// <summary>
        /// Protected, so only subclasses can create instances.
        /// </summary>
        protected InstallAction()
        {
        }

        public virtual int PreInstallExecutionOrder
        {
            get { return 0; }
        }
        public virtual int PostInstallExecutionOrder
        {
            get { return 0; }
        }
        public virtual void OnPreInstall(InstallActionContext context)
        {
        }

        public virtual void OnPostInstall(InstallActionContext context)
        {
        }

        public virtual void OnUninstall(InstallActionContext context)
        {
        }
    }
}
