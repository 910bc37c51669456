/*
 * The kinds of package a dependency can be, stored in
 * InstallationDependencyInformation.DependencyType.
 */
namespace Calretec.ProductSelector.InstallerContracts
{
    public enum DependencyType
    {
        Msi,
        SelfExtractingExe
    }
}
