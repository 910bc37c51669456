/*
 * Builds random strings from a fixed 64-character alphabet using a cryptographic random number
 * generator. GetString fills a char array of the requested length, taking each character from
 * GetChar.
 */
using System;
using System.Security.Cryptography;

namespace Calretec.ExpertEstimation.Infrastructure.Utils
{
    /// <summary>
    /// High-quality random generator.
    /// </summary>
    public class Random : IRandom
    {
        private readonly RandomNumberGenerator _rnd = RandomNumberGenerator.Create();

        private const string CharsForGetChar = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_";

        /// <summary>
        /// Gets a string of random characters of the specified length.
        /// </summary>
        public string GetString(int length)
        {
            // A length of zero gives an empty string, and a negative length throws when the array
            // is allocated.
            char[] password = new char[length];

            for (int n = 0; n < password.Length; n++)
            {
                password[n] = GetChar();
            }

            return new string(password);
        }

        private char GetChar()
        {
            byte[] bytes = new byte[4];
            _rnd.GetBytes(bytes);
            uint value = BitConverter.ToUInt32(bytes, 0);
            // 2^32 is a multiple of the alphabet's 64 characters, so the modulo picks each
            // character equally often; for example, a value of 130 gives 130 % 64 = 2, which is
            // 'C'.
            return CharsForGetChar[(int)(value % (uint)CharsForGetChar.Length)];
        }
    }
}
