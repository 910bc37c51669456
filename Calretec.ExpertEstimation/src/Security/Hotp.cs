using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Calretec.ExpertEstimation.Security
{
    /// <summary>
    /// Stateless HOTP code generation; the caller supplies the key and the counter.
    /// </summary>
    public static class Hotp
    {
        /// <summary>
        /// An array of characters that may be used as shared secrets in HOTP generation.  The
        /// specification recommends a minimum size of 128 bits (about a 20-character string).
        /// </summary>
        // The secret is a setting of the host program (appSettings "HotpSharedSecret"), not code.
        public static readonly byte[] SharedSecret = Encoding.ASCII.GetBytes(System.Configuration.ConfigurationManager.AppSettings["HotpSharedSecret"] ?? string.Empty);

        /// <summary>
        /// Generates a new one-time password using the HOTP algorithm documented in RFC 4226
        /// (http://tools.ietf.org/html/rfc4226).
        /// </summary>
        /// <param name="secret">The shared secret used for the HOTP algorithm.</param>
        /// <param name="movingFactor">The HOTP moving factor.</param>
        /// <param name="codeDigits">Number of digits to generate in the HOTP code.</param>
        /// <param name="truncationOffset">Number of bytes to truncate in the hashing procedure (between 0 and 15), or -1 for no truncation.</param>
        /// <returns>The HOTP one-time password code.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If the number of code digits is not between 
        /// 0 and 8 inclusive.</exception>
        public static string GenerateOneTimePassword(byte[] secret, long movingFactor, int codeDigits, int truncationOffset)
        {
            // With 9 digits, 10^9 would still fit in an int, but the result would no longer be a
            // standard HOTP code, so the cap is 8.
            if (codeDigits < 0 || codeDigits > 8)
            {
                throw new ArgumentOutOfRangeException("codeDigits", codeDigits, "Number of digits must be between 0 and 8 inclusive.");
            }

            // Step 1 - Generate an HMAC-SHA-1 value.
            // Let HS = HMAC-SHA-1(K,C) where C is a byte array consisting of the eight bytes of movingFactor
            // and K is the shared secret.  This is implemented in the .Net framework in the HMAC-SHA1 class.

            byte[] counter = new byte[8];

            // Build an array of the counter bytes.
            for (int i = counter.Length - 1; i >= 0; --i)
            {
                // Fills the counter from the last index backwards, giving big-endian order. For
                // example, movingFactor 1 gives bytes 00 00 00 00 00 00 00 01.
                counter[i] = (byte)(movingFactor & 0xff);
                // This is an arithmetic shift, so a negative movingFactor fills the high bytes
                // with ff.
                movingFactor >>= 8;
            }

            // HMAC-SHA-1 yields 20 bytes, so valid truncation offsets run from 0 to 15.
            var hmacGenerator = HMAC.Create("HMACSHA1");
            // A null secret is not checked here; the behaviour is left to the HMAC class.
            hmacGenerator.Key = secret;
            // The HMAC instance is never disposed.
            byte[] hash = hmacGenerator.ComputeHash(counter);

            // Step 2 - Generate a 4-byte string (Dynamic Truncation).

            int lastDigitsOffset = hash[hash.Length - 1] & 0xf;
            // Any out-of-range value, including -1, falls back to the dynamic offset taken from
            // the low 4 bits of the last hash byte, which is always between 0 and 15.
            if (0 <= truncationOffset && truncationOffset < (hash.Length - 4))
            {
                // A fixed offset overrides dynamic truncation, so every call with the same offset
                // reads the same byte positions.
                lastDigitsOffset = truncationOffset;
            }

            // Grab the four bytes starting at the truncation offset and 
            // accumulate them into the new value.
            int binaryCode = ((hash[lastDigitsOffset] & 0x7f) << 24)
                             | ((hash[lastDigitsOffset + 1] & 0xff) << 16)
                             | ((hash[lastDigitsOffset + 2] & 0xff) << 8)
                             | (hash[lastDigitsOffset + 3] & 0xff);

            // Step 3 - Compute an HOTP Value.
            int otp = binaryCode % (int)Math.Pow(10, codeDigits);

            // Build a string of the otp code value and pad with leading zeroes if necessary.
            var result = otp.ToString(CultureInfo.InvariantCulture);
            // Pads to exactly codeDigits characters. For example, 6 digits with otp 1234 gives
            // "001234". With codeDigits 0 the modulus is 1 and the result is "0".
            while (result.Length < codeDigits)
            {
                // The & 0x7f mask on the first byte keeps binaryCode non-negative, so the
                // remainder and this string never carry a minus sign.
                result = "0" + result;
            }

            return result;
        }
    }
}
