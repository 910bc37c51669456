using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Lets a dictionary entry be deconstructed into its key and value, e.g. <c>foreach (var (key, value) in dictionary)</c>.
    /// </summary>
    public static class KeyValuePairExtensions
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
