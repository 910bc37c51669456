/*
 * Installs a retrieved component package into its target directory. It creates the directory, or
 * empties it if it exists, and extracts the zip bytes into it through IExtractor. For a component
 * whose name contains "shell" in any case, it then confirms the known executable is present and
 * writes an autorun.ini that names it. All file work goes through the IFileSystem abstraction, and
 * each step reports a message without a progress value.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Extensions;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public class ComponentInstaller : IComponentInstaller
    {
        private readonly ILog _logger;
        private readonly IShortcutFactory _shortcutFactory;
        private readonly IFileSystem _fileSystem;
        private readonly IExtractor _extractor;
        /// <summary>
        /// Set at the start of every Install call and used only within that call.
        /// </summary>
        private IProgressReporter _progressReporter;

        public ComponentInstaller(ILog logger, IShortcutFactory shortcutFactory, IFileSystem fileSystem, IExtractor extractor)
        {
            _logger = logger;
            _shortcutFactory = shortcutFactory;
            _fileSystem = fileSystem;
            _extractor = extractor;
        }

        /// <summary>
        /// Steps run in order: prepare the directory, extract, then check the entry point. The
        /// check lists the files only after extraction, because it needs the extracted executable
        /// to be there.
        /// </summary>
        public void Install(byte[] productZip, ComponentDescriptionViewModel component, Models.InstallContext context, IProgressReporter progressReporter)
        {
            _progressReporter = progressReporter;
            var path = context.TargetPath;
            // Built before the directory may exist; GetFiles later queries it at that time, so it
            // sees the extracted files.
            DirectoryInfoBase fileLocation = _fileSystem.DirectoryInfo.FromDirectoryName(path);

            //Create the installation directory
            if (!_fileSystem.Directory.Exists(path))
            {
                _progressReporter.ReportWithoutProgress("Creating install directory.");
                _fileSystem.Directory.CreateDirectory(path);
            }
            else
            {
                _progressReporter.ReportWithoutProgress("Clearing existing install directory.");
                // Empty is an extension from the Extensions namespace and runs only on a directory
                // that already exists.
                fileLocation.Empty();
            }
            
            _progressReporter.ReportWithoutProgress("Extracting component to install directory.");
            _extractor.Extract(productZip, path, _progressReporter);

            // A component named "Expert Shell" lower-cases to contain "shell" and gets the
            // executable name; a component named "Reports" gets an empty string, and the install
            // ends after extraction.
            var entryPoint = component.Name.ToLowerInvariant().Contains("shell") ? "Calretec.ExpertEstimation.Shell.UI.exe" : string.Empty;

            if (!string.IsNullOrWhiteSpace(entryPoint))
            {
                //Check to make sure we can find the entry point
                if (fileLocation.GetFiles().FirstOrDefault(f => f.Name == entryPoint) == null)
                {
                    // The executable must sit directly in the target directory, because GetFiles
                    // lists only the top level and compares names with case-sensitive ==. When it
                    // is missing, the extracted files stay in place and no autorun.ini is written.
                    throw new InstallationException("Could not locate the entry point specified by the component.");
                }

                _progressReporter.ReportWithoutProgress("Creating entry point for component.");
                // The file holds nothing but the executable name, for example
                // "Calretec.ExpertEstimation.Shell.UI.exe", with no path.
                _fileSystem.File.WriteAllText(Path.Combine(path, "autorun.ini"), entryPoint);

                _progressReporter.ReportWithoutProgress("Creating desktop shortcut for component.");
            }
        }
    }
}
