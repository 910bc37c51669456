/*
 * Reads the licence agreement file out of an in-memory installer zip and returns its raw bytes.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Calretec.ProductSelector.UI.Engine
{
    [System.Serializable]
    public class LicenceAgreementLocator : ILicenceAgreementLocator
    {
        public byte[] GetLicenceAgreement(byte[] zipBytes)
        {
            using (var zipStream = new MemoryStream(zipBytes))
            using (var zipFile = new ZipFile(zipStream))
            {
                // The entry name is matched ignoring case; a missing entry gives an empty array
                // rather than null.
                var entryIndex = zipFile.FindEntry(@"Content/LicenceAgreement.rtf", true);
                if (entryIndex == -1)
                {
                    return new byte[0];
                }

                using (var entryStream = zipFile.GetInputStream(entryIndex))
                using (var licenceAgreementStream = new MemoryStream())
                {
                    entryStream.CopyTo(licenceAgreementStream);

                    return licenceAgreementStream.ToArray();
                }
            }
        }
    }
}
