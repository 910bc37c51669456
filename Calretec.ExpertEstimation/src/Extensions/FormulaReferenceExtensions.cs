using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Formula text helpers for showing the values behind the defines a formula references.
    /// </summary>
    public static class FormulaReferenceExtensions
    {
        /// <summary>
        /// Replaces each referenced define in the formula (its reference text, else its key; longest
        /// first, ignoring case) with its value. A null formula or no defines returns the formula as it is.
        /// </summary>
        public static string InjectReferenceValues(this string formula, IDictionary<string, IReferenceDefine> referencedDefines)
        {
            if (string.IsNullOrEmpty(formula) || referencedDefines == null || referencedDefines.Count == 0)
                return formula;

            var replacements = referencedDefines
                .Where(pair => pair.Value != null)
                .Select(pair => new { Text = string.IsNullOrEmpty(pair.Value.Reference) ? pair.Key : pair.Value.Reference, pair.Value.Value })
                .Where(item => !string.IsNullOrEmpty(item.Text))
                .OrderByDescending(item => item.Text.Length);

            foreach (var replacement in replacements)
            {
                var value = replacement.Value.ToString(CultureInfo.InvariantCulture);
                var index = formula.IndexOf(replacement.Text, StringComparison.OrdinalIgnoreCase);
                while (index >= 0)
                {
                    formula = formula.Substring(0, index) + value + formula.Substring(index + replacement.Text.Length);
                    index = formula.IndexOf(replacement.Text, index + value.Length, StringComparison.OrdinalIgnoreCase);
                }
            }

            return formula;
        }
    }
}
