/*
 * Treats a null, blank or whitespace string, or exactly the marker compared below, as an empty
 * array.
 */
namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public static class StringExtensions
    {
        public static bool RepresentsAnEmptyArray(this string @this)
        {
            return string.IsNullOrWhiteSpace(@this) || @this == @"A    0";
        }
    }
}
