/*
 * Decode XORs each character with the key character at index modulo the key length, with bit 0x80
 * set; applying it twice returns the input.
 */
using System.Linq;
using Calretec.ExpertEstimation.Constants;

namespace Calretec.ExpertEstimation.Import
{
    public static class Extensions
    {
        private const string _key = "ezlxq";
        
        public static string Decode(this string input)
        {
            return new string(input.Select((character, index) => (char)(character ^ ((byte)0x80 | _key[index % _key.Length]))).ToArray());
        }
    }
}
