// Stands in for Caliburn.Micro's dictionary helper GetValueOrDefault, as the window managers call it on their
// settings (IDictionary<string, object>). It is declared for that dictionary type only: the project's own
// generic GetValueOrDefault (Calretec.ExpertEstimation.Extensions) serves every other dictionary, and files that
// import both namespaces resolve settings calls here without ambiguity.
using System.Collections.Generic;

namespace Caliburn.Micro
{
    public static class ExtensionMethods
    {
        /// <summary>The value stored under the key, or null when there is none.</summary>
        public static object GetValueOrDefault(this IDictionary<string, object> dictionary, string key)
        {
            if (dictionary == null || key == null)
            {
                return null;
            }

            return dictionary.TryGetValue(key, out var value) ? value : null;
        }
    }
}
