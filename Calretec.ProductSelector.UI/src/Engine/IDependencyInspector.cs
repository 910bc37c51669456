/*
 * Declares one method that returns an array of dependency check results for a location string.
 */
namespace Calretec.ProductSelector.UI.Engine
{
    public interface IDependencyInspector
    {
        InstallerContracts.DependencyCheckResult[] CheckAll(string location);
    }

}
