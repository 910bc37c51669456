/*
 * Carries the outcome of checking one dependency: its details, whether it must be installed, and
 * its index. CopyFrom overwrites all three from another result.
 */
using System;

namespace Calretec.ProductSelector.InstallerContracts
{
    [Serializable]
    public class DependencyCheckResult : MarshalByRefObject
    {
        public DependencyCheckResult()
        {
            this.Information = new InstallationDependencyInformation();
        }

        public InstallationDependencyInformation Information { get; set; }

        public bool IsInstallationRequired { get; set; }

        public int InstallationIndex { get; set; }

        public void CopyFrom(DependencyCheckResult result)
        {
            // A new details object is made here, so this result never shares Information with the
            // source. A null result, or a result with null Information, throws
            // NullReferenceException.
            this.Information = new InstallationDependencyInformation();
            this.Information.CopyFrom(result.Information);

            this.IsInstallationRequired = result.IsInstallationRequired;
            this.InstallationIndex = result.InstallationIndex;
        }
    }
}
