/*
 * Works out which version of a product component is installed on this machine and where its
 * executable lives. Installs sit under BasePath\<product>\<component>\<component>.<version>, and
 * the version is the text after the first period of that folder name. For the Server component,
 * the registered Windows service path is checked first. The folder scan is the fallback when no
 * service is registered or its folder name does not parse. GetLaunchLocation uses the same path
 * scheme and the executable names in Constants.Components.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Calretec.ProductSelector.Core.Engine;
using Serilog;

namespace Calretec.ProductSelector.Core.Infrastructure
{
    /// <summary>
    /// Finds installed component versions under the machine-wide Calretec folder, where each
    /// version lives in a "&lt;component&gt;.&lt;version&gt;" subfolder.
    /// </summary>
    public sealed class ComponentLocator: IComponentLocator
    {
        /// <summary>
        /// %ProgramData% (the common application data folder on Windows) when set, so hosts without
        /// it (Mono on Linux) can point the installs and logs at a folder of their choice.
        /// </summary>
        public static readonly string BasePath = Path.Combine(Environment.GetEnvironmentVariable("ProgramData") ?? Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Constants.Calretec);

        private readonly IFileSystem _fileSystem;

        private readonly ILogger _logger;

        private readonly IWindowsServiceManager _windowsServiceManager;

        /// <summary>
        /// Matched with case-sensitive string.Contains, so a subfolder whose name includes "Backup"
        /// anywhere is skipped, while one containing "backup" is not.
        /// </summary>
        private readonly string[] _excludedPatterns = { "Backup" };

        public ComponentLocator(IWindowsServiceManager windowsServiceManager, IFileSystem fileSystem, ILogger logger)
        {
            _windowsServiceManager = windowsServiceManager;
            _fileSystem = fileSystem;
            _logger = logger;
        }

        public string GetPath(string productName, string componentName, Version version)
        {
            return Path.Combine(GetBasePath(productName, componentName), $"{componentName}.{version}");
        }

        public Version GetInstalledVersion(string productName, string componentName)
        {
            if (string.Equals(componentName, Constants.Components.Server, StringComparison.OrdinalIgnoreCase))
            {
                // When no service is registered, this goes straight to the folder scan. When a
                // registration points at a missing file, the method throws instead of falling
                // back.
                if (_windowsServiceManager.TryGetWindowsServicePath(Constants.ServerServiceName, out string registeredPath))
                {
                    var executable = _fileSystem.FileInfo.New(registeredPath);

                    if (!executable.Exists)
                    {
                        throw new FileNotFoundException(
                            $"The Server Service is currently installed, executable not found at location {registeredPath}",
                            executable.Name);
                    }

                    var directory = executable.Directory;

                    var versionNumber = GetVersionNumber(directory?.Name);

                    if (!string.IsNullOrWhiteSpace(versionNumber)
                        && Version.TryParse(versionNumber, out var version))
                    {
                        return version;
                    }

                    // A parse failure is only logged; execution continues to the folder scan
                    // below.
                    _logger.Error("Unable to parse Path from Registry for {serviceName} {path}",
                            Constants.ServerServiceName,
                            registeredPath);
                }
            }

            string basePath = GetBasePath(productName, componentName);

            var sortedVersions = GetComponentVersions(basePath);

            // Versions arrive highest first, so this is the newest parseable install. It is null
            // when the folder is missing or holds no valid version folders.
            return sortedVersions.FirstOrDefault();
        }

        public string GetLaunchLocation(string productName, string componentName, Version version)
        {
            // A null version or the Server component never gets a launch location. The result is
            // an empty string, not null, in these cases and when the executable file is missing.
            if (version == null || componentName.Equals(Constants.Components.Server, StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }

            var path = GetPath(productName, componentName, version);

            // Only components listed in Constants.Components.ExeNames are accepted, and the lookup
            // ignores case; any other name throws.
            if (!Constants.Components.ExeNames.TryGetValue(componentName, out var exeName))
            {
                throw new NotSupportedException($"Component '{componentName}' is not supported.");
            }

            var filePath = Path.Combine(path, exeName);

            return _fileSystem.File.Exists(filePath) ? filePath : string.Empty;
        }

        #region Helper methods

        private static string GetBasePath(string productName, string componentName)
        {
            return Path.Combine(BasePath, productName, componentName);
        }

        private IEnumerable<Version> GetComponentVersions(string componentPath)
        {
            // A missing component folder means nothing is installed. The empty sequence makes
            // FirstOrDefault in GetInstalledVersion return null.
            if (!_fileSystem.Directory.Exists(componentPath))
            {
                return Array.Empty<Version>();
            }

            var folderVersionNumbers = GetFolderVersionNumbers(componentPath).ToArray();

            var parsedVersions = new List<Version>();

            foreach (var folderVersion in folderVersionNumbers)
            {
                // Version.TryParse needs two to four numeric parts, so folders such as
                // "Shell.latest" or "Shell.7" are dropped without a log entry.
                if (Version.TryParse(folderVersion, out var parsedVersion))
                {
                    parsedVersions.Add(parsedVersion);
                }
            }

            return parsedVersions.OrderByDescending(s => s);
        }

        private IEnumerable<string> GetFolderVersionNumbers(string componentPath)
        {
            var directory = _fileSystem.DirectoryInfo.New(componentPath);

            foreach (var subDirectory in directory.GetDirectories())
            {
                // Only files directly inside the folder count. A version folder that holds nothing
                // but subfolders is skipped.
                if (_excludedPatterns.Any(subDirectory.Name.Contains)
                    || !subDirectory.Exists
                    || subDirectory.GetFiles().Length == 0)
                {
                    continue;
                }

                var versionNumber = GetVersionNumber(subDirectory.Name);

                // Empty only when the first period is the name's last character, as in "Shell.". A
                // name with no period passes through whole and then fails version parsing.
                if (versionNumber == string.Empty)
                {
                    continue;
                }

                yield return versionNumber;
            }
        }

        /// <summary>
        /// Gets the part of a directory name after the first period.
        /// </summary>
        /// <param name="name">Directory name</param>
        /// <returns>String representing a version number</returns>
        /// <example>
        /// GetVersionNumber("ExpertEstimation.1.3.4.5"); // returns "1.3.4.5"
        /// </example>
        public static string GetVersionNumber(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            // IndexOf returns -1 when there is no period. The offset then becomes 0 and the whole
            // name is returned.
            int separatorIndex = name.IndexOf('.') + 1;
                
            return name.Substring(separatorIndex, name.Length - separatorIndex) ;
        }

        /// <summary>
        /// Gets the part of a directory name before the first period.
        /// </summary>
        /// <param name="name">Directory name</param>
        /// <returns>String representing a component name</returns>
        /// <example>
        /// GetComponentName("UserProperties.1.3.4.5"); // returns "UserProperties"
        /// </example>
        public static string GetComponentName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            // With no period this is -1, and Substring throws ArgumentOutOfRangeException. A
            // leading period returns an empty string.
            int separatorIndex = name.IndexOf('.');

            return name.Substring(0, separatorIndex);
        }

        #endregion Helper methods
    }
}
