/*
 * A dependency that reports through RequiresInstallation whether it needs installing, and exposes
 * an integer index.
 */
namespace Calretec.ProductSelector.InstallerContracts
{
    public interface IInstallationDependency
    {
        DependencyCheckResult RequiresInstallation();
        int InstallationIndex { get; }
    }
}
