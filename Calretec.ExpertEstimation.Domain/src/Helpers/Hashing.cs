/*
 * Creates and checks salted PBKDF2 password hashes, each stored as one colon-separated string.
 * CreateHash draws a random 50-byte salt and derives a 50-byte key with 100000 iterations. It then
 * joins the parts in the order set by the index constants. IsValidPassword splits the string by
 * the same indices and re-derives with the stored salt and iteration count. It then compares the
 * stored and derived bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    public class Hashing
    {
        public const int SaltByteSize = 50;
        public const int HashByteSize = 50;

        /// <summary>
        /// These indices fix both the join order in CreateHash and the split positions in
        /// IsValidPassword. Changing them makes previously stored strings parse wrongly.
        /// </summary>
        public const int IterationIndex = 1;
        public const int SaltIndex = 2;
        public const int Pbkdf2Index = 0;

        private const int Pbkdf2Iterations = 100000;

        public static string CreateHash(string password)
        {
            var csprng = new RNGCryptoServiceProvider();
            var salt = new byte[SaltByteSize];
            csprng.GetBytes(salt);

            var iterations = Pbkdf2Iterations;
            var hash = Pbkdf2(password, salt, iterations, HashByteSize);

            var lookup = new Dictionary<int, string>
            {
                {IterationIndex, iterations.ToString()},
                {SaltIndex, Convert.ToBase64String(salt)},
                {Pbkdf2Index, Convert.ToBase64String(hash)}
            };

            // Ordering by key gives "Base64 hash:iterations:Base64 salt", because the hash index
            // is 0.
            return string.Join(":", lookup.OrderBy(i => i.Key).Select(i => i.Value));
        }

        public static bool IsValidPassword(string password, string correctHash)
        {
            if (string.IsNullOrEmpty(password))
                return false;

            var split = correctHash.Split(':');
            var iterations = int.Parse(split[IterationIndex]);
            var salt = Convert.FromBase64String(split[SaltIndex]);
            var hash = Convert.FromBase64String(split[Pbkdf2Index]);

            // Deriving at the stored hash's length lets stored hashes of any byte size be checked.
            var testHash = Pbkdf2(password, salt, iterations, hash.Length);
            return SlowEquals(hash, testHash);
        }

        private static bool SlowEquals(byte[] a, byte[] b)
        {
            // The length mismatch is folded into diff, and bytes are XORed up to the shorter
            // length with no early exit. So run time does not depend on where the first differing
            // byte lies.
            var diff = (uint) a.Length ^ (uint) b.Length;
            for (var i = 0; i < a.Length && i < b.Length; i++)
                diff |= (uint) (a[i] ^ b[i]);
            return diff == 0;
        }

        private static byte[] Pbkdf2(string password, byte[] salt, int iterations, int outputBytes)
        {
            var pbkdf2 = new Rfc2898DeriveBytes(password, salt);
            pbkdf2.IterationCount = iterations;
            return pbkdf2.GetBytes(outputBytes);
        }
    }
}
