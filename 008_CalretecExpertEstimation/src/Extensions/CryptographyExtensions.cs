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
                    st.Close();
                    return memoryStream.ToArray();
                }
            }
        }
    }

    public static AesManaged GetConfiguredAesManaged(Rfc2898DeriveBytes pdb = null)
    {
        var aes = new AesManaged();
        if (pdb == null)
        {
            pdb = GetDeriveBytes();
        }

        aes.Key = pdb.GetBytes(aes.KeySize / 8);
        aes.IV = pdb.GetBytes(aes.BlockSize / 8);
        return aes;
    }

    private static Rfc2898DeriveBytes GetDeriveBytes()
    {
        return new Rfc2898DeriveBytes("ENCRYPTION_PASSWORD_PLACEHOLDER",
            new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
    }


    public static void WriteEncryptionHeaderBytes(Stream stream, ProjectExportEncryptionType encryptionType)
    {
        var bytes = encryptionType == ProjectExportEncryptionType.Version1Encryption
            ? Constants.CommonConstants.Version1EncryptionBytes
            : Constants.CommonConstants.Version2EncryptionBytes;
        stream.Write(bytes, 0, bytes.Length);
    }
}
