/*
 * Writes licence information through one UserPreferenceStore and flushes it to a per-type JSON
 * file in a temporary folder. It then checks that the version text is absent from the raw file and
 * reads it back through a second store on the same folder, as the next client would.
 */
using System;
using System.IO;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Xunit;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Tests
{
    public class UserPreferenceStoreTests
    {
        /// <summary>
        /// The accepted licence agreement versions (licence information, stored encrypted) are kept
        /// when the client exits (Flush) and read back by the next client.
        /// </summary>
        [Fact]
        public void AcceptedLicenceVersionSurvivesARestartEncrypted()
        {
            // A new GUID in the "N" format (32 hex digits, no hyphens) gives each run its own
            // folder, so nothing left over from another run can be read back.
            var folder = Path.Combine(Path.GetTempPath(), "ups-" + Guid.NewGuid().ToString("N"));
            try
            {
                var store = new UserPreferenceStore(folder);
                var licence = store.GetOrCreate<LicenceInformationModel>(true);
                licence.AgreedLicenceVersions.Add("1.2.3.4");
                store.AddOrUpdate(licence, true);
                store.Flush();

                // The file name is the model's full type name plus .json; reading the raw text
                // shows exactly what Flush wrote.
                var written = File.ReadAllText(Path.Combine(folder, typeof(LicenceInformationModel).FullName + ".json"));
                Assert.DoesNotContain("1.2.3.4", written);

                var nextStore = new UserPreferenceStore(folder);
                Assert.Contains("1.2.3.4", nextStore.GetOrCreate<LicenceInformationModel>(true).AgreedLicenceVersions);
            }
            finally
            {
                // Runs even when an assert fails; the recursive delete removes the JSON file along
                // with the folder.
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
