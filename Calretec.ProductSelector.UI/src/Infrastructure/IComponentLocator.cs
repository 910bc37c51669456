/*
 * Contract for finding a product component's install path for a version, its installed version by
 * product description or name, and the executable to launch, which ShortcutFactory uses for icons.
 */
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public interface IComponentLocator
    {
        string GetPath(string productName, string componentName, VersionNumber version);

        VersionNumber GetInstalledVersion(ProductDescription product, string componentName);
        VersionNumber GetInstalledVersion(string productName, string componentName);

        string GetLaunchLocation(string productName, string componentName);
    }
}
