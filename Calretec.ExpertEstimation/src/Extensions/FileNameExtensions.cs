using System.IO;
using System.Linq;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Makes text safe to use as a file name.
    /// </summary>
    public static class FileNameExtensions
    {
        /// <summary>
        /// Replaces every character that a file name may not hold with <paramref name="replacement"/>.
        /// Null stays null.
        /// </summary>
        public static string CleanForFileName(this string value, char replacement = '_')
        {
            if (value == null)
                return null;

            var invalid = Path.GetInvalidFileNameChars();
            return new string(value.Select(c => invalid.Contains(c) ? replacement : c).ToArray());
        }
    }
}
