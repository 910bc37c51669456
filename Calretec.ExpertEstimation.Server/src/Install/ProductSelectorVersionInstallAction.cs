/*
 * Before install, checks that the Product Selector's installer contracts assembly exists under
 * Program Files (x86) and that its product version is at least the minimum. If either check fails
 * it throws, which stops the install.
 */
using System;
using System.Diagnostics;
using System.IO;
using Calretec.ProductSelector.InstallerContracts;

namespace Calretec.ExpertEstimation.Server.Install
{
    public class ProductSelectorVersionInstallAction : InstallAction
    {
        public override void OnPreInstall(InstallActionContext context)
        {
            var pathToInstallerContractsAssembly = System.IO.Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.ProgramFilesX86),
                    "Calretec\\Product Selector",
                "Calretec.ProductSelector.InstallerContracts.dll");

            if (!File.Exists(pathToInstallerContractsAssembly))
            {
                throw new Exception("Product Selector installer contracts assembly was not found.");
            }

            // Version compares major, then minor, build and revision; new Version throws if the
            // product version string is not in that dotted numeric form.
            var pselVersion = new Version(FileVersionInfo.GetVersionInfo(pathToInstallerContractsAssembly).ProductVersion);
            var minimumVersion = new Version("1.15.0.0");

            if (pselVersion < minimumVersion)
            {
                var assemblyVersion = typeof(ProductSelectorVersionInstallAction).Assembly.GetName().Version;
                throw new Exception($"Server version {assemblyVersion} cannot be installed using this Product Selector - the Product Selector must be upgraded.");
            }
        }
    }
}
