/*
 * Builds the install context for one component of a product, looking up where any currently
 * installed version lives and where the new version should go.
 */
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    using System;
    using Calretec.ProductSelector.Contracts;
    using Calretec.ProductSelector.UI.Engine.Models;

    public class InstallContextFactory : IInstallContextFactory
    {
        private readonly IComponentLocator _componentLocator;

        public InstallContextFactory(IComponentLocator componentLocator)
        {
            _componentLocator = componentLocator;
        }

        public InstallContext Create(
            ComponentDescriptionViewModel component,
            ProductDescriptionViewModel product,
            string sourcePath)
        {
            // Stays empty when the locator reports no installed version, so a first-time install
            // has an empty previous path.
            string installedLocation = string.Empty;
            var installedVersion = _componentLocator.GetInstalledVersion(product.Name, component.Name);
            if (installedVersion != null)
            {
                installedLocation = _componentLocator.GetPath(product.Name, component.Name, installedVersion);
            }

            // Bitness follows the operating system, not the current process, so a 32-bit process
            // on 64-bit Windows gets x64; the installation type is always Online.
            return new InstallContext
            {
                Bitness = Environment.Is64BitOperatingSystem ? Bitness.x64 : Bitness.x86,
                InstallationType = InstallationType.Online,
                SourceLocation = sourcePath,
                PreviousInstallationPath = installedLocation,
                TargetPath = _componentLocator.GetPath(product.Name, component.Name, component.Version),
            };
        }
    }
}
