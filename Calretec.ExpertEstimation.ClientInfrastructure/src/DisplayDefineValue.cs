/*
 * Turns a formula's "#name" references into text that shows each referenced value before the
 * bracketed reference, keeping the name in the text. Keys are handled longest first, and a
 * temporary marker keeps already-expanded references from matching shorter keys; the marker is
 * stripped at the end.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public static class DisplayDefineValue
    {
        public static string ConvertDefine(string formula, Dictionary<string, ReferencedDefineDto> referencedDefines, int roundPlaces)
        {
            if (string.IsNullOrWhiteSpace(formula))
                return string.Empty;

            // Without defines, the formula comes back unchanged.
            if (referencedDefines.NullOrNone())
                return formula;

            var result = formula;

            var template = "{0}[#%REMOVE%{1}]";

            // Longer keys go first so "#AB" is expanded before "#A" could match its prefix.
            foreach (var item in referencedDefines.OrderByDescending(x => x.Key.Length))
            {
                // Value references are left as written.
                if (item.Value.Scope == DefinedValueType.ValueReference)
                    continue;

                int start = result.IndexOf("#" + item.Key, StringComparison.InvariantCultureIgnoreCase) + 1;
                // Only the first occurrence preceded by "#" decides; when there is none, start is 0
                // and the key is skipped.
                if (start <= 0)
                    continue;
                var preChar = result.Substring(start - 1, 1);
                if (preChar != "#")
                    continue;

                // Takes the name as cased in the formula, since the lookup ignores case but
                // Replace does not.
                var itemName = result.Substring(start, item.Key.Length);

                var displayValue = (item.Value.Value / 1M).RoundAndToString(roundPlaces);
                var replaceValue = string.Format(template, displayValue, itemName);
                // E.g. "#Rate*2" becomes "<value>[#%REMOVE%Rate]*2"; the marker after "#" stops a
                // later key "Ra" from matching inside it.
                result = result.Replace($"#{itemName}", replaceValue);
            }

            result = result.Replace("%REMOVE%", "");
            return result;
        }
    }
}
