/*
 * Round-trips a client package. The test zips two files in memory, unpacks them with ClientStore
 * under a version, and checks that the stored folder is found by that version. MD5 checksums of
 * the original contents must pass against the unpacked folder until one file is overwritten with
 * other text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using Calretec.ExpertEstimation.Shell.UI.Client;
using Xunit;

namespace Calretec.ExpertEstimation.Shell.Tests
{
    public class ClientStoreTests
    {
        [Fact]
        public void UnzippedClientPassesItsChecksumsAndAFileWithAnotherMd5IsRefused()
        {
            var files = new Dictionary<string, string>
            {
                { "Calretec.ExpertEstimation.Client.exe", "client" },
                { "Calretec.ExpertEstimation.Shell.Contracts.dll", "contracts" }
            };
            var checkSums = new Dictionary<string, byte[]>();
            foreach (var file in files)
            {
                // Hashes the UTF-8 bytes of each content. Zip writes UTF-8 without a byte-order
                // mark, so the unpacked files hold exactly these bytes.
                checkSums[file.Key] = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(file.Value));
            }

            // TickCount varies from run to run, so the version usually names a folder that no
            // earlier run left behind.
            var version = "0.0.0." + Environment.TickCount;
            var clientFolder = ClientStore.Unzip(version, Zip(files), null);
            try
            {
                Assert.True(ClientStore.TryGetClientFolder(version, out var storedFolder));
                Assert.Equal(storedFolder, clientFolder);
                Assert.True(ClientStore.ValidateCheckSumsInFolder(checkSums, clientFolder, null));

                File.WriteAllText(Path.Combine(clientFolder, "Calretec.ExpertEstimation.Client.exe"), "tampered");

                // "tampered" has another MD5 than "client", so the same checksums must now fail.
                Assert.False(ClientStore.ValidateCheckSumsInFolder(checkSums, clientFolder, null));
            }
            finally
            {
                // Deletes the unpacked folder and everything in it, whatever the assertions did.
                Directory.Delete(clientFolder, true);
            }
        }

        private static byte[] Zip(Dictionary<string, string> files)
        {
            using (var stream = new MemoryStream())
            {
                // leaveOpen is true, so disposing the archive writes the zip's closing directory
                // while the stream stays usable for ToArray.
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (var file in files)
                    {
                        // UTF8Encoding(false) writes no byte-order mark, which keeps the file
                        // bytes equal to the hashed bytes.
                        using (var writer = new StreamWriter(archive.CreateEntry(file.Key).Open(), new UTF8Encoding(false)))
                        {
                            writer.Write(file.Value);
                        }
                    }
                }

                return stream.ToArray();
            }
        }
    }
}
