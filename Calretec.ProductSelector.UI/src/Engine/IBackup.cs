/*
 * Contract for backing up a product component at its installed version, returning success or an
 * error result.
 */
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.UI.Engine.Models;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IBackup
    {
        ProcessResult Execute(string productName, string componentName, VersionNumber currentlyInstalledVersion);
    }
}
