/*
 * Contract for producing a component's package bytes for a product from a source path;
 * implementations carry an InstallType attribute naming their installation type.
 */
using System.Threading.Tasks;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.ProductInstallerLocators
{
    public interface IComponentInstallerLocator
    {
        Task<byte[]> Locate(ProductDescriptionViewModel product, ComponentDescriptionViewModel component, string sourcePath, IProgressReporter progressReporter);
    }
}
