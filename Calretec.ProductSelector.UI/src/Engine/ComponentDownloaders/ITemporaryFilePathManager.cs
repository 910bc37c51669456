/*
 * Declares the three steps for a component's scratch installation folder: build its path, prepare
 * the folder before use, and remove it afterwards.
 */
namespace Calretec.ProductSelector.UI.Engine.ComponentDownloaders
{
    public interface ITemporaryFilePathManager
    {
        string GenerateTemporaryInstallationPath(string productName, string componentName, string componentVersion);
        void MakeTemporaryInstallationPath(IProgressReporter progressReporter, string temporaryInstallPath);
        void CleanTemporaryInstallationPath(IProgressReporter progressReporter, string temporaryInstallationPath);
    }
}
