/*
 * Checks that a licence validation request keeps its fields through SerializationHelper. One test
 * goes through a JSON string and checks the raw text too. The other writes to a stream and reads
 * it back.
 */
using System.IO;
using Calretec.InterApp.Licensing;
using Xunit;

namespace Calretec.InterApp.Tests
{
    public class SerializationHelperTests
    {
        [Fact]
        public void LicenceValidationRequestSurvivesTheJsonRoundTrip()
        {
            var request = new LicenceValidationRequest("ABCD-EFGH", "Expert Estimation", "5.1.0.0", "client-1");

            var json = SerializationHelper.SerializeToString(request);
            var copy = SerializationHelper.Deserialize<LicenceValidationRequest>(json);

            // The key is matched as "LicenceKey":"ABCD-EFGH", with no space after the colon, so
            // this also fixes the property name and the compact layout.
            Assert.Contains("\"LicenceKey\":\"ABCD-EFGH\"", json);
            Assert.Equal(request.ProductName, copy.ProductName);
            Assert.Equal(request.ProductVersion, copy.ProductVersion);
            Assert.Equal(request.ClientInstallationIdentifier, copy.ClientInstallationIdentifier);
        }

        [Fact]
        public void StreamRoundTripReadsWhatWasWritten()
        {
            using (var stream = new MemoryStream())
            {
                SerializationHelper.SerializeToStream(stream, new LicenceValidationRequest("KEY", "P", "1", "C"));
                // The stream is rewound after writing, otherwise Deserialize would start reading
                // at the end.
                stream.Position = 0;

                Assert.Equal("KEY", SerializationHelper.Deserialize<LicenceValidationRequest>(stream).LicenceKey);
            }
        }
    }
}
