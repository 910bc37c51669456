using System;
using System.Configuration;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Authentication
{
    /// <summary>
    /// The web login keys of this server: an RSA key pair (browsers encrypt the password with the
    /// public key) and the secret that signs the JWT cookies. They are read from the appSettings of
    /// the server's configuration file; a missing one is generated on first start and written back
    /// to that file, so every later start, and every token already issued, uses the same keys.
    /// Nothing is built into the program.
    /// </summary>
    public sealed class AuthKeys
    {
        public const string PublicKeySetting = "AuthPublicKey";
        public const string PrivateKeySetting = "AuthPrivateKey";
        public const string JwtSecretSetting = "JwtSecret";

        private const int RsaKeySizeBits = 2048;
        private const int JwtSecretSizeBytes = 64;

        private static readonly Lazy<AuthKeys> _current = new Lazy<AuthKeys>(LoadOrCreate);

        public static AuthKeys Current => _current.Value;

        /// <summary>
        /// Base64 DER body of the SubjectPublicKeyInfo ("PUBLIC KEY" PEM block).
        /// </summary>
        public string PublicKey { get; }

        /// <summary>
        /// Base64 DER body of the PKCS#1 RSAPrivateKey ("RSA PRIVATE KEY" PEM block).
        /// </summary>
        public string PrivateKey { get; }

        /// <summary>
        /// Base64 of the HMAC-SHA256 signing key.
        /// </summary>
        public string JwtSecret { get; }

        private AuthKeys(string publicKey, string privateKey, string jwtSecret)
        {
            PublicKey = publicKey;
            PrivateKey = privateKey;
            JwtSecret = jwtSecret;
        }

        private static AuthKeys LoadOrCreate()
        {
            var publicKey = ConfigurationManager.AppSettings[PublicKeySetting];
            var privateKey = ConfigurationManager.AppSettings[PrivateKeySetting];
            var jwtSecret = ConfigurationManager.AppSettings[JwtSecretSetting];

            var keyPairMissing = string.IsNullOrWhiteSpace(publicKey) || string.IsNullOrWhiteSpace(privateKey);
            var secretMissing = string.IsNullOrWhiteSpace(jwtSecret);
            if (!keyPairMissing && !secretMissing)
            {
                return new AuthKeys(publicKey.Trim(), privateKey.Trim(), jwtSecret.Trim());
            }

            if (keyPairMissing)
            {
                Log.Information("[AUTH] No login key pair in the server settings; generating one for this machine.");
                (publicKey, privateKey) = GenerateRsaKeyPair();
            }

            if (secretMissing)
            {
                Log.Information("[AUTH] No JWT secret in the server settings; generating one for this machine.");
                jwtSecret = GenerateSecret();
            }

            Save(keyPairMissing, secretMissing, publicKey, privateKey, jwtSecret);

            return new AuthKeys(publicKey.Trim(), privateKey.Trim(), jwtSecret.Trim());
        }

        public static (string PublicKey, string PrivateKey) GenerateRsaKeyPair()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), RsaKeySizeBits));
            var keyPair = generator.GenerateKeyPair();

            var privateParameters = (RsaPrivateCrtKeyParameters)keyPair.Private;
            var privateKeyStructure = new RsaPrivateKeyStructure(
                privateParameters.Modulus, privateParameters.PublicExponent, privateParameters.Exponent,
                privateParameters.P, privateParameters.Q, privateParameters.DP, privateParameters.DQ, privateParameters.QInv);
            var publicKeyInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(keyPair.Public);

            return (Convert.ToBase64String(publicKeyInfo.GetDerEncoded()), Convert.ToBase64String(privateKeyStructure.GetDerEncoded()));
        }

        public static string GenerateSecret()
        {
            var bytes = new byte[JwtSecretSizeBytes];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Writes the generated values to the configuration file. When the file can't be written
        /// (read-only install folder), the keys still serve this run, but a restart makes new ones,
        /// which signs every user out; the warning says so.
        /// </summary>
        private static void Save(bool saveKeyPair, bool saveSecret, string publicKey, string privateKey, string jwtSecret)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = configuration.AppSettings.Settings;
                if (saveKeyPair)
                {
                    SetSetting(settings, PublicKeySetting, publicKey);
                    SetSetting(settings, PrivateKeySetting, privateKey);
                }

                if (saveSecret)
                {
                    SetSetting(settings, JwtSecretSetting, jwtSecret);
                }

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                Log.Information("[AUTH] Login keys saved to {ConfigurationFile}.", configuration.FilePath);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "[AUTH] The login keys could not be saved to the server settings; they last until the server stops.");
            }
        }

        private static void SetSetting(KeyValueConfigurationCollection settings, string key, string value)
        {
            if (settings[key] == null)
            {
                settings.Add(key, value);
            }
            else
            {
                settings[key].Value = value;
            }
        }
    }
}
