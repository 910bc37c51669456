/*
 * Keeps per-version client builds on local disk and decides whether they may be launched. Unzip
 * replaces a version's folder with the contents of a downloaded archive. ValidateCheckSumsInFolder
 * compares that folder's top-level files with a server manifest mapping file names to MD5 hashes:
 * first the count, then the names in both directions, then the hashes. CopyShellCoreDll puts the
 * shell's core assembly into the AppDomain subfolder, which Launcher uses as the client domain's
 * private bin path. For older clients, LegacyBuildCopyNewShellContracts and
 * LegacyShellContractsAddBindingRedirect install the shell's newer contracts assembly and redirect
 * older references to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.Shell.Core;
using Serilog;

namespace Calretec.ExpertEstimation.Shell.UI.Client
{
    public static class ClientStore
    {
        /// <summary>
        /// The assembly that defines ClientAppDomainProxy. Launcher creates that proxy inside the
        /// client domain, so its file is copied next to each client by CopyShellCoreDll.
        /// </summary>
        public static readonly Assembly ShellCoreAssembly = typeof(ClientAppDomainProxy).Assembly;

        /// <summary>
        /// Gets the path of the unzipped client for a specified version.
        /// </summary>
        /// <param name="clientVersion">the client version</param>
        /// <param name="path">the path of the client folder</param>
        /// <returns></returns>
        public static bool TryGetClientFolder(string clientVersion, out string path)
        {
            // path is set even when the folder does not exist, so Unzip can create the folder at
            // that same location.
            path = Constants.GetClientPath(clientVersion);
            Log.Information("[ClientStore] Getting client file location for version {version} in path {path}", clientVersion, path);
            return Directory.Exists(path);
        }

        /// <summary>
        /// Unzip the client to a local file store, this store needs to be cleared to ensure there aren't any dll conflicts.
        /// </summary>
        /// <param name="version">The version to download</param>
        /// <param name="data">Data as a byte[]</param>
        /// <returns>The directory of the launch target</returns>
        public static string Unzip(string version, byte[] data, Action<double, string> updateProgress)
        {
            // Clear folder before extracting to ensure old versions are removed
            if (TryGetClientFolder(version, out var path))
            {
                Log.Information("[ClientStore] Previous {version} client files exist - deleting directory.", version);
                // The recursive delete also removes the AppDomain subfolder, so the next
                // CopyShellCoreDll finds no core file and copies it again.
                Directory.Delete(path, true);
            }

            Log.Information("[ClientStore] Creating new directory for version {version}: {path}", version, path);
            Directory.CreateDirectory(path);
            updateProgress?.Invoke(0, "Unzip Start");
            using (var stream = new MemoryStream(data))
            {
                var zip = new FastZipEvents
                {
                    Progress = (sender, args) =>
                    {
                        // PercentComplete comes from SharpZipLib's progress events and goes
                        // through the same callback as the start and completion messages, which
                        // both report 0.
                        updateProgress?.Invoke(args.PercentComplete, "Extracting file " + args.Name);
                    }
                };
                var fastZip = new FastZip(zip) { CreateEmptyDirectories = true };

                // With no confirm delegate and null filters, every entry is extracted and
                // overwrites any existing file, and the archive timestamps are not restored. The
                // extractor does not own the stream, so the using block disposes it.
                fastZip.ExtractZip(stream, path, FastZip.Overwrite.Always, null, null, null, false, false, false);
            }
            updateProgress?.Invoke(0, "Unzip Complete");
            return path;
        }

        public static bool CopyShellCoreDll(string location)
        {
            var shellCoreLocation = ShellCoreAssembly.Location;
            // The target is <location>\AppDomain\<core file name>, the folder Launcher sets as
            // PrivateBinPath.
            var coreDllPath = Path.Combine(
                location,
                "AppDomain",
                Path.GetFileName(shellCoreLocation)
            );
            // An existing copy with the same SHA-256 hash is left in place and counts as success;
            // a copy that differs is overwritten below.
            if (File.Exists(coreDllPath))
            {
                var sha256 = SHA256.Create();
                var shellCoreHash = CalculateChecksum(sha256, shellCoreLocation);
                var existingHash = CalculateChecksum(sha256, coreDllPath);

                if (shellCoreHash.SequenceEqual(existingHash))
                {
                    return true;
                }
            }

            try
            {
                // Ensure directory exists
                var coreDllDirectory = Path.GetDirectoryName(coreDllPath);
                if (!Directory.Exists(coreDllDirectory))
                {
                    Directory.CreateDirectory(coreDllDirectory);
                }

                File.Copy(shellCoreLocation, coreDllPath, true);
                return true;
            }
            catch (Exception exception)
            {
                var message = $"Failed to copy Shell Core Dll from {shellCoreLocation} to {coreDllPath}.";
                // Only access and IO failures add the exception text to the dialog message. Every
                // failure is logged with the full exception and returns false.
                if (exception is UnauthorizedAccessException unauthorizedAccessException)
                {
                    message += $" {unauthorizedAccessException.Message}.";
                }
                if (exception is IOException ioException)
                {
                    message += $" {ioException.Message}.";
                }

                Log.Error(exception, $"[ClientStore] {message}");
                ExpertEstimationShell.ShowErrorDialog(message);
                return false;
            }
        }

        public static bool LegacyBuildCopyNewShellContracts(string clientPath)
        {
            try
            {
                // Only acts on clients whose folder name yields a version below
                // Constants.MinSupportedServerVersion. A folder name that does not parse as a
                // version returns false without copying.
                if (!Version.TryParse(GetClientVersionFromFolderName(new DirectoryInfo(clientPath)), out var version)
                    || version >= Constants.MinSupportedServerVersion)
                {
                    return false;
                }
                
                var shellContractAssembly = GetCurrentShellContractAssembly();
                var shellContractFileLocation = Path.Combine(clientPath, Path.GetFileName(shellContractAssembly.Location));
                if (!File.Exists(shellContractFileLocation))
                {
                    Log.Error($"LegacyBuildCopyNewShellContracts unable to find {shellContractFileLocation}");
                    return false;
                }
                // Reads the version of the client's contracts file without loading that assembly
                // into the shell.
                var shellContractAssemblyName = AssemblyName.GetAssemblyName(shellContractFileLocation);
                
                // The file is copied only when the client's copy is strictly older, so true means
                // a file was replaced; an equal or newer copy is kept.
                if (shellContractAssemblyName.Version >= shellContractAssembly.GetName().Version)
                {
                    return false;
                }

                File.Copy(shellContractAssembly.Location, shellContractFileLocation, true);
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to copy Updated Shell Contracts to legacy client.");
                return false;
            }
        }

        public static void LegacyShellContractsAddBindingRedirect(string shellClientConfig)
        {
            try
            {
                var document = new XmlDocument();
                document.Load(shellClientConfig);

                var nsmgr = new XmlNamespaceManager(document.NameTable);
                nsmgr.AddNamespace("ns", "urn:schemas-microsoft-com:asm.v1");

                // The binding elements live in the asm.v1 namespace, hence the prefix. A config
                // without assemblyBinding under configuration/runtime is left unchanged.
                var assemblyBindingNode = document.SelectSingleNode("//configuration/runtime/ns:assemblyBinding", nsmgr);
                if (assemblyBindingNode == null)
                {
                    return;
                }

                var shellContractAssemblyVersion = GetCurrentShellContractAssembly().GetName().Version.ToString();
                var dependentAssembly = document.CreateElement("dependentAssembly", "urn:schemas-microsoft-com:asm.v1");
                dependentAssembly.InnerXml = $@"
            <assemblyIdentity name=""Calretec.ExpertEstimation.Shell.Contracts"" publicKeyToken=""c8ec0b11b67266aa"" culture=""neutral"" xmlns=""urn:schemas-microsoft-com:asm.v1"" />
            <bindingRedirect oldVersion=""0.0.0.0-{shellContractAssemblyVersion}"" newVersion=""{shellContractAssemblyVersion}"" xmlns=""urn:schemas-microsoft-com:asm.v1"" />".Trim();
                assemblyBindingNode.PrependChild(dependentAssembly);
                document.Save(shellClientConfig);
            }
            catch (Exception e)
            {
                // Any failure, such as a missing or malformed config file, is only logged; the
                // caller gets no result.
                Log.Error(e, "Failed to add binding redirect for Shell Contracts to legacy client.");
            }
        }
        
        /// <summary>
        /// Returns true when the folder matches the manifest, or when the checks cannot run because
        /// there is no manifest, the FIPS policy is on, access is denied or files are locked.
        /// Returns false for a blank location, a missing or empty folder, a count or name mismatch,
        /// a hash mismatch or any other error.
        /// </summary>
        public static bool ValidateCheckSumsInFolder(IDictionary<string, byte[]> fileCheckSums, string location, Action<double, string> updateProgress)
        {
            if (string.IsNullOrWhiteSpace(location))
            {
                return false;
            }

            if (updateProgress != null)
            {
                updateProgress(0, "Validate Client Checksums");
            }
            Log.Information("[ClientStore] Validating client file checksum information.");
            // A null or empty manifest skips every check and allows the launch.
            if (fileCheckSums == null || fileCheckSums.Count == 0)
            {
                Log.Information(fileCheckSums == null
                    ? "Server generated checksums were null"
                    : "Server generated checksums were empty.");
                Log.Information("[ClientStore] No checksum information exists for version. Client files could not be checked\r\nAttempting launch.");
                return true;
            }

            var filePaths = Array.Empty<string>();
            // A missing folder leaves filePaths empty, which ValidateFileCount then rejects.
            if (Directory.Exists(location))
            {
                // Only check the client directory, not it's sub directories.
                // There is only 1 subdirectory "AppDomain" which is dynamically created at startup in case the client is updated.
                filePaths = Directory.GetFiles(location);
            }

            if (!ValidateFileCount(fileCheckSums, location, filePaths))
            {
                return false;
            }

            var files = filePaths.Select(item => new FileInfo(item)).ToArray();

            // Ensure all files are represented in the Checksum
            var checkSumResult = ValidateFilesExist(fileCheckSums, files) &&
                                 ValidateFileMd5Hashes(fileCheckSums, files, updateProgress);
            // The final 100 is reported whether validation passed or failed; the steps in between
            // are 0, 10 and 90.
            if (updateProgress != null)
            {
                updateProgress(100, "Validated Client Checksums");
            }

            return checkSumResult;
        }

        /// <summary>
        /// For example, 40 files on disk against 41 manifest entries fails here, before any name or
        /// hash check.
        /// </summary>
        private static bool ValidateFileCount(IDictionary<string, byte[]> fileCheckSums, string location, string[] filePaths)
        {
            if (filePaths.Length == 0)
            {
                Log.Information("[ClientStore] No files exist in path {path}. Validation Failed", location);
                return false;
            }

            if (filePaths.Length == fileCheckSums.Count)
            {
                return true;
            }

            Log.Information("[ClientStore] Client file count does not match the expected manifest file count - Invalid result");
            return false;
        }

        /// <summary>
        /// Names are compared without directory paths, from the folder to the manifest and from the
        /// manifest back to the folder.
        /// </summary>
        private static bool ValidateFilesExist(IDictionary<string, byte[]> fileCheckSums, FileInfo[] files)
        {
            // for every file in the folder, we must have a match in the the fileCheckSum file
            if (files.Any(file => !fileCheckSums.ContainsKey(file.Name)))
            {
                Log.Information("[ClientStore] Client file manifest contains unknown files - Invalid result");
                return false;
            }

            // and for every file in the fileCheckSum file, we must have a file in the folder
            if (fileCheckSums.Keys.Any(fileName => !FileExistsOnDisk(files, fileName)))
            {
                Log.Information("[ClientStore] Server file manifest contains files not currently in the client files - Invalid result");
                return false;
            }

            return true;
        }

        private static bool ValidateFileMd5Hashes(IDictionary<string, byte[]> fileCheckSums, FileInfo[] files, Action<double, string> updateProgress)
        {
            try
            {
                // MD5 is not allowed under the FIPS policy, so hashing is skipped and the check
                // passes.
                if (CryptoConfig.AllowOnlyFipsAlgorithms)
                {
                    Log.Information("FIPS Security Policy is enabled, unable to calculate MD5 hashes, skipping.");
                    return true;
                }

                if (updateProgress != null)
                {
                    updateProgress(10, $"Validating checksums for {files.Length} files.");
                }
                FileInfo[] failedFiles;
                try
                {
                    // Hashes up to four files at a time and collects every file whose MD5 differs
                    // from its manifest entry.
                    failedFiles = files
                        .AsParallel()
                        .WithDegreeOfParallelism(4)
                        .Where(fileInfo => !CheckSumIsMatch(fileInfo, fileCheckSums[fileInfo.Name]))
                        .ToArray();
                }
                catch (AggregateException aggregateException)
                {
                    // Rethrows the first inner exception with its original stack, so the typed
                    // catch blocks below see UnauthorizedAccessException or IOException and not
                    // AggregateException.
                    ExceptionDispatchInfo.Capture(aggregateException.Flatten().InnerExceptions[0]).Throw();
                    throw;
                }

                if (updateProgress != null)
                {
                    updateProgress(90, "Checksums validated.");
                }

                // if no items failed, then validation passes
                if (failedFiles.Length > 0)
                {
                    var fileNames = failedFiles.Select(r => r.FullName).ToArray();
                    Log.Error("[ClientStore] The following files failed checksum:\r\n{fileNames}", string.Join(",\r\n", fileNames));
                    return false;
                }

                Log.Information("[ClientStore] Checksum validation of Client Files passed.");
                return true;
            }
            catch (UnauthorizedAccessException e)
            {
                // Access-denied errors count as a pass, so an unreadable file does not block the
                // launch.
                Log.Warning(e,
                    "[ClientStore] Checksum validation could not be completed because of authorisation level. Continuing.");
                return true;
            }
            catch (IOException e)
            {
                // Files locked by another process also pass. The test matches on the lowercased
                // exception message text.
                if (e.Message.ToLowerInvariant().Contains("being used by another process"))
                {
                    Log.Warning("[ClientStore] Checksum validation could not be completed because files are in use. Continuing.");
                    return true;
                }

                Log.Error(e, $"[ClientStore] An exception occurred during checksum validation. {e.Message}");
                return false;
            }
            catch (Exception e)
            {
                Log.Error(e, $"[ClientStore] An exception occurred during checksum validation. {e.Message}");
                return false;
            }
        }

        private static bool CheckSumIsMatch(FileInfo fileInfo, byte[] existingMd5)
        {
            // Exclude config files from checksum as these always require rewrite previous to launch.
            if (fileInfo.Name.ToLowerInvariant().EndsWith(".exe.config"))
            {
                return true;
            }

            var checkSum = CalculateMd5Checksum(fileInfo.FullName);
            // A null manifest hash makes the file fail; it is not skipped.
            return existingMd5 != null
                   && checkSum != null
                   && checkSum.SequenceEqual(existingMd5);
        }

        private static byte[] CalculateMd5Checksum(string filePath)
        {
            return CalculateChecksum(MD5.Create(), filePath);
        }

        /// <summary>
        /// The file stream is closed after hashing. ComputeHash hashes each stream on its own,
        /// which lets CopyShellCoreDll reuse one SHA-256 instance for two files.
        /// </summary>
        private static byte[] CalculateChecksum(HashAlgorithm hashAlgorithm, string filePath)
        {
            using (var stream = File.OpenRead(filePath))
            {
                return hashAlgorithm.ComputeHash(stream);
            }
        }

        private static bool FileExistsOnDisk(FileInfo[] filesOnDisk, string fileName)
        {
            // Uses ordinal, case-sensitive name equality.
            return filesOnDisk.Any(item => item.Name == fileName);
        }

        private static Assembly GetCurrentShellContractAssembly()
        {
            // The contracts assembly as loaded by the shell; its file and version are what legacy
            // clients receive.
            return typeof(IExpertEstimationShell).Assembly;
        }
        
        /// <summary>
        /// Extracts the version number from the downloaded folder name
        /// Folder naming uses this format: version-a86b2d601c...
        /// </summary>
        private static string GetClientVersionFromFolderName(DirectoryInfo directoryInfo)
        {
            // A name with three or more dash-separated parts yields its second part, so
            // "client-2.1.0-ab12" gives "2.1.0". A name with at most one dash is returned whole,
            // and Version.TryParse then succeeds only if it is a bare version such as "2.1.0".
            var folderNameParts = directoryInfo.Name.Split('-');
            if (folderNameParts.Length <= 2)
            {
                return directoryInfo.Name;
            }

            return folderNameParts.ElementAtOrDefault(1);
        }
    }
}
