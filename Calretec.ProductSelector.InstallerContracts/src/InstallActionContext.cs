/*
 * State passed to an install action: the target path, the current step, a reporter and a settable
 * Cancel flag. Being a MarshalByRefObject, it is used across application domains by reference.
 */
using System;

namespace Calretec.ProductSelector.InstallerContracts
{
    [Serializable]
    public class InstallActionContext : MarshalByRefObject
    {
        public InstallActionContext(string installationPath, InstallActionStep step, IReporter reporter)
        {
            InstallationPath = installationPath;
            Step = step;
            Reporter = reporter;
        }

        public string InstallationPath { get; set; }

        public InstallActionStep Step { get; set; }

        public bool Cancel { get; set; }

        public IReporter Reporter { get; set; }

        /// <summary>
        /// Returning null gives the remoting lease an unlimited lifetime, so a proxy to this
        /// context does not expire during a long action.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
