using Calretec.ProductSelector.Contracts;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Infrastructure;

/// <summary>
/// Install, upgrade and uninstall operations. Every method reports failure as false instead of
/// throwing, so callers must check the result. A component is always handled in the context of a
/// selected product, and InstallAsync is overloaded for a single component or a whole product.
/// </summary>
public interface IInstallationServices
{
    /// <summary>
    /// Attempts to upgrade a component from a product.
    /// </summary>
    /// <param name="component">The component to install.</param>
    /// <param name="selectedProduct">The product to install it from.</param>
    /// <returns>True if the upgrade succeeded; otherwise, false.</returns>
    Task<bool> UpgradeAsync(ComponentDescription component, ProductDescription selectedProduct);

    /// <summary>
    /// Attempts to go through the offline installation routine.
    /// </summary>
    /// <returns>True if the installation succeeeded; otherwise, false.</returns>
    Task<bool> OfflineInstallAsync();

    /// <summary>
    /// Attempts to uninstall a component from an installed product.
    /// </summary>
    /// <param name="component">The component to uninstall.</param>
    /// <param name="selectedProduct">The product to uninstall it from.</param>
    /// <returns>True if the uninstall succeeded; otherwise, false.</returns>
    Task<bool> UninstallAsync(ComponentDescription component, ProductDescription selectedProduct);

    /// <summary>
    /// Attempts to install a component from a product.
    /// </summary>
    /// <param name="component">The component to install.</param>
    /// <param name="selectedProduct">The product to install it from.</param>
    /// <returns>True if the install succeeded; otherwise, false.</returns>
    Task<bool> InstallAsync(ComponentDescription component, ProductDescription selectedProduct);

    /// <summary>
    /// Attempts to install a product.
    /// </summary>
    /// <param name="selectedProduct">The product to install.</param>
    /// <returns>True if the install succeeded; otherwise, false.</returns>
    Task<bool> InstallAsync(ProductDescription selectedProduct);
}
