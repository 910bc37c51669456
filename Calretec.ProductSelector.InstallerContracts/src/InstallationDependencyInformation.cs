/*
 * Describes one dependency to install: its execution order, its name, its package kind, its
 * download location and its installer command-line switch. CopyFrom takes every field from another
 * instance.
 */
using System;

namespace Calretec.ProductSelector.InstallerContracts
{
    [Serializable]
    public class InstallationDependencyInformation : MarshalByRefObject
    {
        public int ExecutionOrder { get; set; }
        public string DependencyName { get; set; }
        public DependencyType DependencyType { get; set; }
        public string DownloadUri { get; set; }
        public string InstallationCommandLineSwitch { get; set; }

        /// <summary>
        /// Assigns all five properties from the argument. The strings are shared references, which
        /// is harmless because strings are immutable. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public void CopyFrom(InstallationDependencyInformation information)
        {
            ExecutionOrder = information.ExecutionOrder;
            DependencyName = information.DependencyName;
            DependencyType = information.DependencyType;
            DownloadUri = information.DownloadUri;
            InstallationCommandLineSwitch = information.InstallationCommandLineSwitch;
        }
    }
}
