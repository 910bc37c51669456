/*
 * Encrypts and decrypts byte arrays with AES, taking both the key and the IV from one
 * Rfc2898DeriveBytes source that is either passed in or built from the app settings, and writes
 * the header that marks an export's encryption version. Encrypt and Decrypt each push the whole
 * input through a write-mode CryptoStream into a memory stream. The string helpers go through the
 * transport payload methods, not through these AES methods.
 */
using Calretec.ExpertEstimation.Enums;
using System.IO;
using System.Security.Cryptography;

namespace Calretec.ExpertEstimation.Extensions;

public static class CryptographyExtensions
{
    public static byte[] Encrypt(this byte[] input, Rfc2898DeriveBytes pdb = null)
    {
        using (AesManaged aes = GetConfiguredAesManaged(pdb))
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream st = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    st.Write(input, 0, input.Length);
                    // Closing flushes the final padded block into the memory stream; reading the
                    // array before this would drop the last block.
                    st.Close();
                    return memoryStream.ToArray();
                }
            }
        }
    }

    public static byte[] Decrypt(this byte[] input, Rfc2898DeriveBytes pdb = null)
    {
        using (AesManaged aes = GetConfiguredAesManaged(pdb))
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream st = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    st.Write(input, 0, input.Length);
                    // As in Encrypt, closing here completes the last block and removes its padding
                    // before the bytes are read.
                    st.Close();
                    return memoryStream.ToArray();
                }
            }
        }
    }

    /// <summary>
    /// Encrypts a plain text secret (such as the mail password) for storage; null gives no bytes.
    /// </summary>
    public static byte[] SecureString(this string value)
    {
        return value.ToTransportPayload();
    }

    /// <summary>
    /// Decrypts bytes made by <see cref="SecureString"/> back to the plain text; no bytes give an empty string.
    /// </summary>
    public static string UnsecureString(this byte[] value)
    {
        return value.FromTransportPayloadOrDefault() ?? string.Empty;
    }

    public static AesManaged GetConfiguredAesManaged(Rfc2898DeriveBytes pdb = null)
    {
        var aes = new AesManaged();
        if (pdb == null)
        {
            pdb = GetDeriveBytes();
        }

        // The key and IV come from consecutive GetBytes calls: with AesManaged's defaults, 32 key
        // bytes and then the next 16 as IV. A pdb that has already handed out bytes yields a
        // different pair, so encrypting and decrypting each need a fresh one.
        aes.Key = pdb.GetBytes(aes.KeySize / 8);
        aes.IV = pdb.GetBytes(aes.BlockSize / 8);
        return aes;
    }

    private static Rfc2898DeriveBytes GetDeriveBytes()
    {
        // The password is a setting of the host program (appSettings "ExportEncryptionPassword"), not code.
        return new Rfc2898DeriveBytes(System.Configuration.ConfigurationManager.AppSettings["ExportEncryptionPassword"] ?? string.Empty,
            new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
    }


    public static void WriteEncryptionHeaderBytes(Stream stream, ProjectExportEncryptionType encryptionType)
    {
        // Any value other than Version1Encryption writes the version 2 header.
        var bytes = encryptionType == ProjectExportEncryptionType.Version1Encryption
            ? Constants.CommonConstants.Version1EncryptionBytes
            : Constants.CommonConstants.Version2EncryptionBytes;
        stream.Write(bytes, 0, bytes.Length);
    }
}
