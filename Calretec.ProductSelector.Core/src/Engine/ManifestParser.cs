/*
 * Reads a package's Manifest from an installation zip, either by deserialising a manifest.json
 * entry at the zip root or, when that entry is missing, by deriving one from a component
 * executable inside the zip. The fallback extracts the Shell UI exe, then the Server exe, to a
 * temporary file and reads its file version. That version is accepted only if the file's
 * Authenticode signature passes WinVerifyTrust, the certificate chain verifies and the certificate
 * subject contains Calretec. TryLoadManifest reports failures as ProcessResult errors or log
 * entries instead of throwing.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;

using ICSharpCode.SharpZipLib.Zip;

using Serilog;

using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class ManifestParser : IManifestParser
    {
        private const string ManifestFile = "manifest.json";

        private readonly IFileSystem _fileSystem;

        public ManifestParser(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public ProcessResult TryLoadManifest(string zipFilePath, out Manifest? manifest)
        {
            // manifest is null on every error return; only the JSON path or the exe fallback sets
            // it.
            manifest = default;
            try
            {
                if (!_fileSystem.File.Exists(zipFilePath))
                {
                    return ProcessResult.Error($"Installation file not found: {zipFilePath}.");
                }

                // ZipFile opens zipFilePath from the real disk, not through _fileSystem.
                using (var zipFile = new ZipFile(zipFilePath))
                {
                    // GetEntry matches the exact name, so only a manifest.json at the zip root is
                    // found.
                    ZipEntry? zipEntry = zipFile.GetEntry(ManifestFile);
                    if (zipEntry == null)
                    {
                        Log.Warning("No manifest found in zip file {zipFile} will attempt to obtain from exe", zipFilePath);

                        ProcessResult result = GetVersionFromComponentExe(zipFile, out manifest);
                        // The fallback's own error text is dropped; any failure there is reported
                        // as the manifest not being found.
                        if (result == ProcessResult.Success)
                        {
                            return result;
                        }

                        return ProcessResult.Error($"Manifest not found in {zipFilePath}.");
                    }
                    using var stream = zipFile.GetInputStream(zipEntry);
                    // The buffer is sized from the entry's uncompressed size and a single Read
                    // call must fill it; a short read returns an error instead of parsing partial
                    // JSON.
                    var buffer = new byte[zipEntry.Size];
                    var bytesRead = stream.Read(buffer, 0, buffer.Length);
                    if (bytesRead != zipEntry.Size)
                    {
                        return ProcessResult.Error($"Manifest read error - {bytesRead} bytes read but {zipEntry.Size} bytes expected.");
                    }

                    var manifestContext = Encoding.UTF8.GetString(buffer);
                    // Default serializer options are used, so the JSON property names must match
                    // ProductName, ComponentName and Version exactly, including case.
                    manifest = JsonSerializer.Deserialize<Manifest>(manifestContext);
                    return ProcessResult.Success; ;
                }
            }
            catch (Exception ex)
            {
                // Corrupt zips, bad JSON and I/O errors all end here as an error result carrying
                // the exception message.
                Log.Error(ex, "[Manifest][TryLoadManifest] failed");
                return ProcessResult.Error($"Error loading manifest from {zipFilePath}: {ex.Message}");
            }
        }
                
        public bool HasManifest(string componentPath)
        {
            var manifestPath = Path.Combine(componentPath, ManifestFile);
            return _fileSystem.File.Exists(manifestPath);
        }

        private static ProcessResult GetVersionFromComponentExe(ZipFile zipFile, out Manifest? manifest)
        {
            manifest = null;
            // The Shell UI exe is tried first, so when both exes are present and pass verification
            // the manifest names the Shell component.
            manifest = GetVersionForExe(zipFile, "Calretec.ExpertEstimation.Shell.UI.exe", "Shell");
            if (manifest != null)
            {
                return ProcessResult.Success;
            }
            manifest = GetVersionForExe(zipFile, "Calretec.ExpertEstimation.Server.exe", "Server");
            if (manifest != null)
            {
                return ProcessResult.Success;
            }

            return ProcessResult.Error("Unable to obtain manifest from zip file");
        }

        private static Manifest? GetVersionForExe(ZipFile zipFile, string exeName, string componentName)
        {
            var exeZipEntry = zipFile.GetEntry(exeName);
            if (exeZipEntry == null)
            {
                return null;
            }

            try
            {
                using var stream = zipFile.GetInputStream(exeZipEntry);
                var archiveStreamContent = new byte[exeZipEntry.Size];
                var bytesRead = stream.Read(archiveStreamContent, 0, archiveStreamContent.Length);
                if (bytesRead != exeZipEntry.Size)
                {
                    Log.Error("Manifest read error - {NumBytesRead} bytes read but {ZipEntrySize} bytes expected.", bytesRead, exeZipEntry.Size);
                    return null;
                }

                // The exe bytes go to a temp file because FileVersionInfo, certificate extraction
                // and WinVerifyTrust all work on file paths.
                var tempFile = Path.GetTempFileName();
                FileVersionInfo fileVersionInfo;
                X509Certificate2 cert;
                bool valid;
                bool signed;
                try
                {
                    File.WriteAllBytes(tempFile, archiveStreamContent); // File writing and conversion to file version info
                    fileVersionInfo = FileVersionInfo.GetVersionInfo(tempFile); //get file version
                    // Takes the signer certificate embedded in the exe; any exception here or in
                    // the version read is logged by the outer catch and yields null.
                    cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(tempFile));
                    // Verify checks the certificate chain, while IsFileSignatureValid checks that
                    // the file content matches its signature; both must hold.
                    valid = cert.Verify() && IsFileSignatureValid(tempFile);
                    // The subject must contain "Calretec" in any letter case as well as pass chain
                    // verification.
                    signed = cert.Subject.IndexOf("Calretec", StringComparison.InvariantCultureIgnoreCase) != -1;
                }
                finally
                {
                    // Runs even when reading or verifying throws, so the temp copy is removed
                    // before the exception reaches the outer catch.
                    TryDelete(tempFile);
                }

                if (valid && signed)
                {
                    return new Manifest
                    {
                        ProductName = "Expert Estimation",
                        ComponentName = componentName,
                        Version = fileVersionInfo.FileVersion
                    };
                }
                // Reached when either check fails; both flags and the subject are logged so the
                // failing check can be told apart.
                Log.Warning("Failed digital certificate verification {component} {componentExe} from zip entry. Valid Certificate: {validCertificate} Calretec Signed {calretecSigned} Subject {subject}", componentName, exeName, valid, signed, cert.Subject);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to extract {component} {componentExe} from zip entry.", componentName, exeName);
            }
            return null;
        }

        /// <summary>
        /// Unicode marshalling passes pcwszFilePath as a wide-character path; cbStruct must hold
        /// this struct's own size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public uint cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// The layout must mirror the native structure field for field, and cbStruct tells the
        /// native side which size it was given.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustData
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, ref Guid pgActionID, ref WinTrustData pWVTData);

        /// <summary>
        /// Checks the Authenticode signature of the file itself, including that its content
        /// matches what was signed.
        /// </summary>
        private static bool IsFileSignatureValid(string filePath)
        {
            // The file info is copied into unmanaged memory because WinTrustData refers to it only
            // through a pointer.
            var fileInfo = new WinTrustFileInfo { cbStruct = (uint)Marshal.SizeOf<WinTrustFileInfo>(), pcwszFilePath = filePath };
            IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf<WinTrustFileInfo>());
            Marshal.StructureToPtr(fileInfo, pFile, false);
            try
            {
                // UI none, file choice, no state kept between calls.
                var data = new WinTrustData { cbStruct = (uint)Marshal.SizeOf<WinTrustData>(), dwUIChoice = 2, dwUnionChoice = 1, pFile = pFile };
                var action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
                // Only a zero return counts as a valid signature; every other status is treated as
                // invalid.
                return WinVerifyTrust(IntPtr.Zero, ref action, ref data) == 0;
            }
            finally
            {
                // DestroyStructure frees the unmanaged copy of the path string made by
                // StructureToPtr before the block itself is freed.
                Marshal.DestroyStructure<WinTrustFileInfo>(pFile);
                Marshal.FreeHGlobal(pFile);
            }
        }

        /// <summary>
        /// A delete failure is only logged, so it cannot replace the verification outcome with an
        /// exception.
        /// </summary>
        private static void TryDelete(string tempFile)
        {
            try
            {
                File.Delete(tempFile);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to delete temp file {tempFile}", tempFile);
            }
        }
    }
}
