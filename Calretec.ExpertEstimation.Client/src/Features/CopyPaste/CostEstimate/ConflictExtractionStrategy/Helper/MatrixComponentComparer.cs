/*
 * Checks whether each part of a pasted matrix (unit, items, templates, attributes, defines)
 * matches the project's matrix, and records every mismatch as a pair: the pasted value, then the
 * project's value or a status text. Each check returns a flag, but the checks themselves are
 * chained with the non-short-circuit &= operator, so every difference is recorded even after the
 * first one. All comparisons go through AddIfDifferent and Format, so values are compared with
 * default equality and written with the invariant culture. Items are found by name first and then
 * by position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper
{
    /// <summary>
    /// Compares the parts of a pasted matrix with the project's matrix of the same name. Every check
    /// records what differs in the parser (pasted values first, project values second); the caller
    /// reads them into a difference result and clears them. Define and attribute lookups are keyed by
    /// upper-case name, template lookups by name.
    /// </summary>
    public class MatrixComponentComparer : Comparer
    {
        public MatrixComponentComparer(ILogic logic) : base(logic)
        {
        }

        /// <summary>
        /// A matrix measured in another unit cannot take the pasted items.
        /// </summary>
        public bool IsNotCompatible(MatrixDifferenceResult matrixDifferenceResult, MatrixDataModel existingMatrix)
        {
            var pasted = matrixDifferenceResult.ClipboardModel;
            // Returns true when the units differ; the mismatch is recorded like any other
            // difference.
            return AddIfDifferent("Unit", pasted.Unit, existingMatrix.Unit);
        }

        public bool DoesMatrixItemMatchAnyExistingNameOrVerticalHorizontalValues(MatrixItemClipboardModel matrixItem, Dictionary<string, MatrixItemDataModel> existingMatrixLookup)
        {
            return FindExistingItem(matrixItem, existingMatrixLookup) != null;
        }

        /// <summary>
        /// The pasted item can use the project's item when both sit at the same place under the same
        /// name, use the same template with the same attribute values, and its template neither
        /// conflicts nor uses a conflicting define.
        /// </summary>
        public bool IsMatrixItemEquivalent(
            MatrixItemClipboardModel matrixItem,
            Dictionary<string, MatrixItemDataModel> existingMatrixLookup,
            Dictionary<Guid, string> templateLookup,
            HashSet<string> conflictingTemplateNames,
            HashSet<string> conflictingDefineNames,
            Dictionary<string, HashSet<string>> templateMatrixDefineLookup)
        {
            // Uses the same name-then-position search as
            // DoesMatrixItemMatchAnyExistingNameOrVerticalHorizontalValues, so an item found only
            // by its position still fails the Name comparison below.
            var existing = FindExistingItem(matrixItem, existingMatrixLookup);
            if (existing == null)
            {
                // A status text takes the place of the project's value, since there is no project
                // item to show.
                Parser.AddDifference("Name", matrixItem.Name, DoesNotExistStatus);
                return false;
            }

            // The &= chain evaluates every AddIfDifferent call, so Name, Vertical, Horizontal and
            // Template mismatches are all recorded, not just the first.
            var equivalent = !AddIfDifferent("Name", matrixItem.Name, existing.MatrixItemName);
            equivalent &= !AddIfDifferent("Vertical", matrixItem.Vertical, existing.Vertical);
            equivalent &= !AddIfDifferent("Horizontal", matrixItem.Horizontal, existing.Horizontal);

            // If the project item's template id is not in the lookup, existingTemplateName stays
            // null, so any non-null pasted template name counts as different.
            templateLookup.TryGetValue(existing.MatrixCostEstimateTemplateId, out var existingTemplateName);
            equivalent &= !AddIfDifferent("Template", matrixItem.MatrixCostEstimateTemplateName, existingTemplateName);

            // Project attribute names are compared ignoring case; ToDictionary throws if two of
            // them differ only in case.
            var existingAttributes = existing.ItemAttributes.Values.ToDictionary(i => i.Name, i => i.Value, StringComparer.OrdinalIgnoreCase);
            // Only the pasted attributes are checked; attributes that exist only on the project
            // item do not affect the result.
            foreach (var attribute in matrixItem.Attributes ?? new Dictionary<string, decimal>())
            {
                if (!existingAttributes.TryGetValue(attribute.Key, out var existingValue))
                {
                    Parser.AddDifference(attribute.Key, Format(attribute.Value), DoesNotExistStatus);
                    equivalent = false;
                    continue;
                }

                equivalent &= !AddIfDifferent(attribute.Key, attribute.Value, existingValue);
            }

            // A null template name becomes the empty string for both lookups below.
            var templateName = matrixItem.MatrixCostEstimateTemplateName ?? string.Empty;
            if (conflictingTemplateNames.Contains(templateName))
            {
                Parser.AddDifference("Template", templateName, "Conflicting template");
                equivalent = false;
            }

            if (templateMatrixDefineLookup.TryGetValue(templateName, out var defineNames))
            {
                // Define names are upper-cased first, because conflictingDefineNames holds them in
                // upper case; the template lookup itself uses the name exactly as given.
                foreach (var defineName in defineNames.Where(i => conflictingDefineNames.Contains(i.ToUpperInvariant())))
                {
                    Parser.AddDifference("Define", defineName, "Conflicting define");
                    equivalent = false;
                }
            }

            return equivalent;
        }

        public bool DoesTemplateExist(MatrixCostEstimateTemplateClipboardModel template, Dictionary<string, MatrixCostEstimateTemplateDataModel> templateLookup)
        {
            // A null template counts as not existing, and no difference is recorded for it.
            return template != null && templateLookup.ContainsKey(template.Name);
        }

        /// <summary>
        /// Same quantity and mode, the same lines in the same order, and no use of a define or
        /// attribute that conflicts.
        /// </summary>
        public bool IsTemplateEquivalent(
            MatrixCostEstimateTemplateClipboardModel template,
            CostEstimateDto existingCostEstimate,
            Dictionary<string, MatrixCostEstimateTemplateDataModel> templateLookup,
            HashSet<string> conflictingDefineNames,
            HashSet<string> conflictingAttributeNames)
        {
            // The indexer throws when the template is missing, so DoesTemplateExist must return
            // true before this method is called.
            var existingTemplate = templateLookup[template.Name];
            var equivalent = !AddIfDifferent("Quantity", template.Quantity, existingTemplate.Quantity);

            // Both line lists are sorted by LineNumber and then paired by position, not matched by
            // number. Example: 3 pasted lines against 2 gives a Lines difference of 3 vs 2, and
            // only the first two pairs are compared field by field.
            var pastedLines = (template.CostEstimate?.Lines ?? new List<CostEstimateLineClipboardModel>()).OrderBy(i => i.LineNumber).ToList();
            var existingLines = (existingCostEstimate?.Lines ?? new List<CostEstimateLineDto>()).OrderBy(i => i.LineNumber).ToList();

            // Mode is compared only when both sides have an estimate; when just one side has none,
            // only the line count can show a difference.
            if (template.CostEstimate != null && existingCostEstimate != null)
            {
                equivalent &= !AddIfDifferent("Mode", template.CostEstimate.Mode, existingCostEstimate.Mode);
            }

            equivalent &= !AddIfDifferent("Lines", pastedLines.Count, existingLines.Count);

            for (var i = 0; i < Math.Min(pastedLines.Count, existingLines.Count); i++)
            {
                var pasted = pastedLines[i];
                var existing = existingLines[i];
                var prefix = "Line " + pasted.LineNumber.ToString(CultureInfo.InvariantCulture) + " ";

                equivalent &= !AddIfDifferent(prefix + "Name", pasted.Name, existing.Name);
                equivalent &= !AddIfDifferent(prefix + "Formula", pasted.Formula, existing.Formula);
                equivalent &= !AddIfDifferent(prefix + "Quantity", pasted.Quantity, existing.Quantity);
                equivalent &= !AddIfDifferent(prefix + "Production", pasted.Production, existing.Production);
                equivalent &= !AddIfDifferent(prefix + "Number", pasted.Number, existing.Number);
                equivalent &= !AddIfDifferent(prefix + "Excluded", pasted.IsExcluded, existing.IsExcluded);
            }

            foreach (var define in (template.ReferencedMatrixDefines ?? new List<string>()).Where(i => conflictingDefineNames.Contains(i.ToUpperInvariant())))
            {
                Parser.AddDifference("Define", define, "Conflicting define");
                equivalent = false;
            }

            // Attribute names are looked up as they are, without the upper-casing used for
            // defines.
            foreach (var attribute in (template.ReferencedMatrixAttributes ?? new List<string>()).Where(conflictingAttributeNames.Contains))
            {
                Parser.AddDifference("Attribute", attribute, "Conflicting attribute");
                equivalent = false;
            }

            return equivalent;
        }

        public bool IsAttributeEquivalent(MatrixAttributeClipboardModel attribute, Dictionary<string, MatrixAttributeDataModel> existingAttributeLookup)
        {
            // The lookup key is the upper-cased name, so the dictionary must be keyed the same
            // way.
            if (!existingAttributeLookup.TryGetValue(attribute.Name.ToUpperInvariant(), out var existing))
            {
                Parser.AddDifference("Name", attribute.Name, DoesNotExistStatus);
                return false;
            }

            var equivalent = !AddIfDifferent("Type", attribute.Type, existing.AttributeType);
            equivalent &= !AddIfDifferent("Description", attribute.Description, existing.Description);
            return equivalent;
        }

        public bool IsDefineEquivalent(MatrixDefineClipboardModel define, Dictionary<string, MatrixDefineDataModel> existingDefineLookup)
        {
            if (!existingDefineLookup.TryGetValue(define.Name.ToUpperInvariant(), out var existing))
            {
                Parser.AddDifference("Name", define.Name, DoesNotExistStatus);
                return false;
            }

            var equivalent = !AddIfDifferent("Value", define.Value, existing.Value);
            equivalent &= !AddIfDifferent("Description", define.Description, existing.Description);
            return equivalent;
        }

        private static MatrixItemDataModel FindExistingItem(MatrixItemClipboardModel matrixItem, Dictionary<string, MatrixItemDataModel> existingMatrixLookup)
        {
            // A match by exact name wins; the position search runs only when the name is null or
            // not found.
            if (matrixItem.Name != null && existingMatrixLookup.TryGetValue(matrixItem.Name, out var byName))
            {
                return byName;
            }

            // Takes the first project item at the same vertical and horizontal values, in the
            // order the dictionary returns its values.
            return existingMatrixLookup.Values.FirstOrDefault(i => i.Vertical == matrixItem.Vertical && i.Horizontal == matrixItem.Horizontal);
        }

        private bool AddIfDifferent<T>(string propertyName, T pastedValue, T existingValue)
        {
            // Default equality: strings are compared case-sensitively, two nulls count as equal,
            // and decimals compare by value, so 1.0 equals 1.00.
            if (EqualityComparer<T>.Default.Equals(pastedValue, existingValue))
            {
                return false;
            }

            // Records the pasted value first and the project value second, both as formatted text.
            Parser.AddDifference(propertyName, Format(pastedValue), Format(existingValue));
            return true;
        }

        private static string Format(object value)
        {
            // Invariant culture makes 1.5 print as "1.5" whatever the user's locale is; a null
            // value prints as an empty string.
            return value is IFormattable formattable
                ? formattable.ToString(null, CultureInfo.InvariantCulture)
                : value?.ToString() ?? string.Empty;
        }
    }
}
