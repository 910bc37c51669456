/*
 * Holds an RSA key pair as raw base64 bodies and uses the private key to turn base64, PKCS#1
 * v1.5-encrypted passwords back into UTF-8 text. A key is checked only when it is used. Each
 * decryption rebuilds the PEM text through PemUtils and parses it again with BouncyCastle.
 */
using System;
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using System.Security.Cryptography;

namespace Calretec.ExpertEstimation.Server.Authentication
{
    public class KeyLoader
    {
        private readonly string _base64PublicKey;
        private readonly string _base64PrivateKey;

        public KeyLoader(string base64PublicKey, string base64PrivateKey)
        {
            _base64PublicKey = base64PublicKey;
            _base64PrivateKey = base64PrivateKey;
        }
        public string GetPublicKey()
        {
            if (string.IsNullOrEmpty(_base64PublicKey))
            {
                throw new InvalidOperationException("Public key not found.");
            }
            
            // The stored body is only wrapped in PEM markers and split into lines; nothing checks
            // that it is a valid key.
            return PemUtils.ConvertBase64ToPem(_base64PublicKey, "PUBLIC KEY");
        }

        public RSA LoadPrivateKey()
        {
            if (string.IsNullOrEmpty(_base64PrivateKey))
            {
                throw new InvalidOperationException("Private key not found.");
            }

            var pemString = PemUtils.ConvertBase64ToPem(_base64PrivateKey, "RSA PRIVATE KEY");

            using (var reader = new StringReader(pemString))
            {
                var pemReader = new PemReader(reader);
                var keyObj = pemReader.ReadObject();

                // For an RSA PRIVATE KEY block BouncyCastle returns a key pair, and any other
                // object read from the text leads to the exception below.
                if (keyObj is AsymmetricCipherKeyPair keyPair)
                {
                    return DotNetUtilities.ToRSA((RsaPrivateCrtKeyParameters)keyPair.Private);
                }

                throw new InvalidOperationException("Failed to parse private key.");
            }
        }

        public string DecryptPassword(string encryptedPassword)
        {
            var rsa = LoadPrivateKey();
            var encryptedBytes = Convert.FromBase64String(encryptedPassword);
            // The padding must match the one used to encrypt; a mismatch or the wrong key makes
            // Decrypt throw CryptographicException.
            var decryptedBytes = rsa.Decrypt(encryptedBytes, RSAEncryptionPadding.Pkcs1);
            return System.Text.Encoding.UTF8.GetString(decryptedBytes);
        }
    }
}
