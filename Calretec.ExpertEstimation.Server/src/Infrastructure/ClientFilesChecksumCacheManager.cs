/*
 * At start-up, computes MD5 checksums for the client zip file and for each file at its top level,
 * through ServerTaskHelpers, and stores both in ClientFileChecksumCache. Nothing is computed when
 * the system allows only FIPS algorithms or when the zip is missing, which leaves the cache as it
 * was. The completion callback logs either a fault or success. Each hash is turned into a string
 * with one character per hash byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Server.WebServices.Implementation;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public sealed class ClientFilesChecksumCacheManager : Domain.Interfaces.IStartWhenAppStarts
    {
        public Domain.StartOrder Order => Domain.StartOrder.ClientFilesChecksumCache;

        public void Start()
        {
            Log.Information("[CFCCM] - Start Checksum Cache Manager");

            Action calculateChecksums = () =>
            {
                // MD5 is not a FIPS-approved algorithm, so in that mode no checksums are made.
                if (CryptoConfig.AllowOnlyFipsAlgorithms)
                {
                    Log.Warning("[CFCCM] Only FIPS compliant algorithms are currently supported, cannot calculate checksums.");
                    return;
                }

                var clientZip = ExpertEstimationService.ClientZipLocation;

                if (!File.Exists(clientZip))
                {
                    Log.Warning("[CFCCM] Client zip does not exist. Checksums can not be computed.");
                    return;
                }

                // One MD5 instance serves the zip hash and every entry hash in turn; each
                // ComputeHash call returns a whole hash.
                using (var md5 = MD5.Create())
                {
                    var zipCheckSum = CalculateClientZipMd5(md5, clientZip);
                    ClientFileChecksumCache.UpdateCache(CalculateZipItemMd5CheckSums(md5, clientZip), zipCheckSum);
                }
            };

            Action<Task> onComplete = task =>
            {
                if (task.Status == TaskStatus.Faulted)
                {
                    Log.Error(task.Exception, "Error creating File Checksum Dictionary.");
                }

                if (task.Status == TaskStatus.RanToCompletion)
                {
                    Log.Information("[CFCCM] - Checksum Cache Manager loaded.");
                }

                // Logged whatever the task status, including after a fault.
                Log.Information("[CFCCM] - File Checksums computed.");
            };

            ServerTaskHelpers.RunAndCatchExceptions(calculateChecksums, onComplete);
        }

        private static Dictionary<string, string> CalculateZipItemMd5CheckSums(MD5 md5, string clientZip)
        {
            var fileNameWithMd5 = new Dictionary<string, string>();

            using var clientZipArchive = ZipFile.OpenRead(clientZip);

            foreach (var zipArchiveEntry in clientZipArchive.Entries)
            {
                var fileName = Path.GetFileName(zipArchiveEntry.FullName);

                // For entries inside folders the full name differs from the file name: bin/a.dll
                // gives a.dll and is skipped, while a.dll at the top level is kept.
                if (zipArchiveEntry.FullName != fileName)
                {
                    // Top level files only
                    continue;
                }

                using var zipFileStream = zipArchiveEntry.Open();
                // Keys are bare file names; if two top-level entries shared a name, the later hash
                // would win.
                fileNameWithMd5[fileName] = CreateCheckSumAsString(md5, zipFileStream);
            }

            return fileNameWithMd5;
        }

        private static string CalculateClientZipMd5(MD5 md5, string clientZip)
        {
            using var fileStream = File.OpenRead(clientZip);
            return CreateCheckSumAsString(md5, fileStream);
        }

        private static string CreateCheckSumAsString(MD5 md5, Stream zipFileStream)
        {
#pragma warning disable CA5351 // Do Not Use Broken Cryptographic Algorithms
            // Latin-1 maps each byte to one character, so the shell gets the raw hash bytes back
            // with the same encoding.
            return Encoding.GetEncoding("ISO-8859-1").GetString(md5.ComputeHash(zipFileStream));
#pragma warning restore CA5351 // Do Not Use Broken Cryptographic Algorithms
        }
    }
}
