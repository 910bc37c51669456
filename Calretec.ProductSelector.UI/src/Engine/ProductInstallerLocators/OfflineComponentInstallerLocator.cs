/*
 * Offline locator that reads the component package directly from a local file path and returns it
 * inside an already completed task.
 */
using System.IO;
using System.Threading.Tasks;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.ProductInstallerLocators
{
    /// <summary>
    /// Tags this locator with the Offline installation type.
    /// </summary>
    [InstallType(InstallationType.Offline)]
    public class OfflineComponentInstallerLocator : IComponentInstallerLocator
    {
        public Task<byte[]> Locate(ProductDescriptionViewModel product, ComponentDescriptionViewModel component, string sourcePath, IProgressReporter progressReporter)
        {
            // A missing file raises InstallationException naming the component and the path,
            // before any bytes are read.
            if (!File.Exists(sourcePath))
            {
                throw new InstallationException($@"Cannot locate the component {component.Name} at {sourcePath}");
            }

            // The whole file is read synchronously on the caller's thread, so the returned task is
            // already complete.
            return Task.FromResult(File.ReadAllBytes(sourcePath));
        }
    }
}
