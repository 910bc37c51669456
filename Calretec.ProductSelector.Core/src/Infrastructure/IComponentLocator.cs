using System;

namespace Calretec.ProductSelector.Core.Infrastructure;

/// <summary>
/// Locates installed components by product and component name. Misses differ by member: GetPath
/// returns string.Empty, while GetInstalledVersion and GetLaunchLocation return null, so callers
/// must test each one differently.
/// </summary>
public interface IComponentLocator
{
    /// <summary>
    /// Gets the installation path for a component.
    /// </summary>
    /// <param name="productName">The name of the product.</param>
    /// <param name="componentName">The name of the component.</param>
    /// <param name="version">The version of the component.</param>
    /// <returns>The installation path if found; otherwise, string.Empty.</returns>
    string GetPath(string productName, string componentName, Version version);

    /// <summary>
    /// Gets the version for a component.
    /// </summary>
    /// <param name="productName">The name of the product.</param>
    /// <param name="componentName">The name of the component.</param>
    /// <returns>The version if found; otherwise, null.</returns>
    Version GetInstalledVersion(string productName, string componentName);

    /// <summary>
    /// Gets the most up-to-date launch location for a component.
    /// </summary>
    /// <param name="productName">The product name.</param>
    /// <param name="componentName">The component name.</param>
    /// <param name="version">The version expected (used as a fallback).</param>
    /// <returns>The launch location if found; otherwise, null.</returns>
    string GetLaunchLocation(string productName, string componentName, Version version);
}
