/*
 * Contract for building a component's InstallContext (source type, bitness, source, previous and
 * target paths) from a product and a source path.
 */
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IInstallContextFactory
    {
        InstallContext Create(ComponentDescriptionViewModel component, ProductDescriptionViewModel product, string sourcePath);
    }
}
