/*
 * Extracts the licence agreement RTF from a zip held in memory, looking it up under Content with a
 * backslash separator first and a forward slash second, both ignoring case. On success the entry
 * is copied into a new byte array; when neither path exists it returns false with an empty array.
 * Bytes that are not a readable zip make the ZipFile constructor throw, and nothing here catches
 * it.
 */
using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class LicenceAgreementLocator : ILicenceAgreementLocator
    {
        public bool TryGetLicenceAgreement(byte[] zipBytes, out byte[] bytes)
        {
            bytes = Array.Empty<byte>();
            using (var zipMemoryStream = new MemoryStream(zipBytes))
            using (var zipFile = new ZipFile(zipMemoryStream))
            {
                var zipEntry = zipFile.FindEntry(@"Content\LicenceAgreement.rtf", true);
                if (zipEntry == -1)
                {
                    zipEntry = zipFile.FindEntry(@"Content/LicenceAgreement.rtf", true);
                }

                if (zipEntry == -1)
                {
                    return false;
                }

                using (Stream stream = zipFile.GetInputStream(zipEntry))
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    stream.CopyTo(memoryStream);
                    bytes = memoryStream.ToArray();
                    return true;
                }
            }
        }
    }
}
