/*
 * Resolves a code set from the parent calculation context, finds the codes that a lookup or
 * name-path pattern selects, and sums the resource-type amounts allocated to codes.
 * GetTopLevelMatches drives the lookup: FindCodeSet picks the set, and FindMatchingCodes tries
 * lookup values before falling back to FindCodesByPath. The result is then cut down to matches
 * that have no matched ancestor and are not of root type. SumResourceTypeValuesFromCodes is
 * independent and adds up the allocations of whatever code list it receives. Patterns and names
 * are compared after NormalizeToken collapses their spacing, with '*' wildcards handled by
 * WildcardMatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared
{
    public static class GetCodeHelper
    {
        public const string CodeSetReferenceDescription = "The Code Set Reference (or Name if Reference not assigned)";
        public const string CodeLookupValueDescription = "The Code LookupValue (or Full Path Name if LookupValue not assigned) (with or without a wild card of *), in double inverted commas";
        public const string ResourceTypesDescription = "Optional resource types to include (e.g. LMPSO). If not specified, includes all resource types.";

        /// <summary>
        /// Resolves a code set reference and matches code items, returning only top-level matches.
        /// Items that are nested under a matched item are excluded from the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "S2583:Conditionally executed code should be reachable", Justification = "Defensive null checks handle edge cases")]
        public static IReadOnlyList<CodeDto> GetTopLevelMatches(
            MetricCalculationSheetLineCalculationContext calculationContext,
            StringConstantReference codeSetReference,
            StringConstantReference codeReference)
        {
            // A blank reference or no matching set yields an empty result instead of an error.
            var codeSet = FindCodeSet(calculationContext, codeSetReference);

            if (codeSet == null)
            {
                return Array.Empty<CodeDto>();
            }

            var codeItems = GetCodeItems(codeSet);

            if (codeItems.Count == 0)
            {
                return Array.Empty<CodeDto>();
            }

            // Indexes codes by id so the ancestor walk below can step from a parent id to the
            // parent code. An empty id marks "no parent", so codes with one are left out, and a
            // repeated id keeps the last code.
            var itemsById = new Dictionary<Guid, CodeDto>(codeItems.Count);
            
            foreach (var item in codeItems)
            {
                var id = GetCodeId(item);
                if (id != Guid.Empty)
                {
                    itemsById[id] = item;
                }
            }

            // Empty when the pattern is blank or nothing matches either by lookup value or by
            // path.
            var matches = FindMatchingCodes(codeSet, codeReference);

            if (matches.Count == 0)
            {
                return Array.Empty<CodeDto>();
            }

            var matchedIds = new HashSet<Guid>(matches.Select(GetCodeId));

            // Walks up a code's parent chain, without checking the code's own id, and reports
            // whether any ancestor is itself a match. The walk ends at an empty parent id or at a
            // parent id absent from the set. Example: with matches A and C, where C's parent is B
            // and B's parent is A, C's walk passes B, which is unmatched, then reaches A. C is
            // dropped, leaving only A.
            bool IsDescendantOfMatch(CodeDto code)
            {
                var parentId = GetParentId(code);
                while (parentId != Guid.Empty)
                {
                    if (matchedIds.Contains(parentId))
                    {
                        return true;
                    }

                    if (!itemsById.TryGetValue(parentId, out var parent))
                    {
                        break;
                    }

                    parentId = GetParentId(parent);
                }
                
                return false;
            }

            var topLevelMatches = new List<CodeDto>(matches.Count);
            
            foreach (var match in matches)
            {
                // Codes of Root type are never returned, even when they match.
                if (match.CodeType == CodeType.Root)
                {
                    continue;
                }

                if (IsDescendantOfMatch(match))
                {
                    continue;
                }

                topLevelMatches.Add(match);
            }

            return topLevelMatches;
        }

        private static CodeSetDto FindCodeSet(MetricCalculationSheetLineCalculationContext calculationContext, StringConstantReference codeSetReference)
        {
            // Trimmed text; a null argument or constant becomes empty and finds no set.
            var keyText = ExtractStringValue(codeSetReference);

            if (string.IsNullOrWhiteSpace(keyText))
            {
                return null;
            }

            // A missing parent context or code-set dictionary means no set can be found.
            var codeSets = calculationContext.ParentContext?.CodeSetsById?.Values;

            if (codeSets == null)
            {
                return null;
            }

            // Reference matches win: the first set whose Reference equals the key, ignoring case,
            // is taken before any name is considered.
            var matchedCodeSet = codeSets.FirstOrDefault(
                set => !string.IsNullOrEmpty(set.Reference) 
                       && set.Reference.Equals(keyText, StringComparison.OrdinalIgnoreCase));

            if (matchedCodeSet != null)
            {
                return matchedCodeSet;
            }

            // Name is consulted only for sets without a Reference, so a set with Reference "X" and
            // Name "abc" is not found by "abc".
            return codeSets.FirstOrDefault(set => string.IsNullOrEmpty(set.Reference ?? string.Empty)
                                                  && !string.IsNullOrEmpty(set.Name)
                                                  && set.Name.Equals(keyText, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns a new list on each call; a null Items gives an empty one.
        /// </summary>
        private static IList<CodeDto> GetCodeItems(CodeSetDto codeSet) => codeSet.Items?.ToList() ?? new List<CodeDto>();

        private static Guid GetCodeId(CodeDto code) => code.Id;

        private static Guid GetParentId(CodeDto code) => code.ParentId;

        private static string GetName(CodeDto code) => code.Name ?? string.Empty;

        private static string GetLookupValue(CodeDto code) => code.LookupValue ?? string.Empty;

        private static string ExtractStringValue(StringConstantReference argument)
        {
            return argument?.StringConstant?.Trim() ?? string.Empty;
        }

        /// <summary>
        /// A pattern containing '/' is treated only as a name path. Any other pattern is first
        /// matched against normalized lookup values. Only when none match is it tried as a
        /// one-segment path against the names of parentless codes.
        /// </summary>
        private static IReadOnlyCollection<CodeDto> FindMatchingCodes(CodeSetDto codeSet, StringConstantReference patternReference)
        {
            var pattern = ExtractStringValue(patternReference);

            if (string.IsNullOrWhiteSpace(pattern))
            {
                return Array.Empty<CodeDto>();
            }

            var codeItems = GetCodeItems(codeSet);

            if (pattern.Contains("/"))
            {
                return FindCodesByPath(codeItems, pattern).ToArray();
            }

            // Internal spaces are collapsed on both sides before comparing, so the pattern "Page
            // *" and the lookup "Page   1" both become single-spaced and match.
            var matcher = WildcardMatch.CreateCaseInsensitiveMatcher(NormalizeToken(pattern));
            var matches = new List<CodeDto>();

            foreach (var code in codeItems)
            {
                var lookup = NormalizeToken(GetLookupValue(code));
                // Codes without a lookup value can only be found through the path fallback.
                if (!string.IsNullOrEmpty(lookup) && matcher.IsMatch(lookup))
                {
                    matches.Add(code);
                }
            }

            return matches.Count > 0
                ? matches
                : FindCodesByPath(codeItems, pattern).ToArray();
        }

        /// <summary>
        /// Finds codes by matching a path pattern like "Web Ready / Docs / Page *".
        /// Supports wildcards in each segment.
        /// </summary>
        private static IEnumerable<CodeDto> FindCodesByPath(IList<CodeDto> codeItems, string path)
        {
            // Each segment is normalized on use, so "Web Ready / Docs" splits into "Web Ready "
            // and " Docs" and compares as "Web Ready" and "Docs". An empty segment, as in "A//B",
            // normalizes to empty and, having no '*', can only equal an empty name. Empty names
            // are excluded, so nothing is yielded.
            var segments = path.Split('/');

            // Groups codes by parent id so each level's children are found without rescanning all
            // items; parentless codes land under the empty id.
            var childrenByParent = new Dictionary<Guid, List<CodeDto>>();
            
            foreach (var item in codeItems)
            {
                if (!childrenByParent.TryGetValue(item.ParentId, out var children))
                {
                    children = new List<CodeDto>();
                    childrenByParent[item.ParentId] = children;
                }
                
                children.Add(item);
            }

            // The first segment is matched only against codes with no parent.
            IList<CodeDto> matches = codeItems
                .Where(c => c.ParentId == Guid.Empty)
                .ToList();

            var normalizedSegment = NormalizeToken(segments[0]);
            var targetMatcher = WildcardMatch.CreateCaseInsensitiveMatcher(normalizedSegment);

            matches = matches.Where(c =>
            {
                var name = NormalizeToken(GetName(c));
                if (!string.IsNullOrEmpty(name) && targetMatcher.IsMatch(name))
                {
                    return true;
                }
                
                return false;
            }).ToList();

            // Each further segment keeps those children of the previous level's matches whose
            // names fit it, so the final level holds codes whose whole name path matches.
            for (int i = 1; i < segments.Length; i++)
            {
                var segment = NormalizeToken(segments[i]);
                var matcher = WildcardMatch.CreateCaseInsensitiveMatcher(segment);

                var nextLevelMatches = new List<CodeDto>();

                foreach (var match in matches)
                {
                    if (childrenByParent.TryGetValue(match.Id, out var children))
                    {
                        nextLevelMatches.AddRange(children.Where(c =>
                        {
                            var name = NormalizeToken(GetName(c));
                            
                            if (!string.IsNullOrEmpty(name) && matcher.IsMatch(name))
                            {
                                return true;
                            }
                            
                            return false;
                        }));
                    }
                }
                
                matches = nextLevelMatches;

                // Once a level is empty no deeper level can match, so the iterator ends without
                // yielding.
                if (!matches.Any())
                {
                    yield break;
                }
            }

            // Evaluation is deferred until enumeration; both callers in FindMatchingCodes force it
            // with ToArray.
            foreach (var match in matches)
            {
                yield return match;
            }
        }

        /// <summary>
        /// Trims and collapses runs of spaces into one space, treating only the space character
        /// this way; a null or whitespace-only token gives empty. Example: "  Web   Ready " becomes
        /// "Web Ready".
        /// </summary>
        private static string NormalizeToken(string token)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                return string.Empty;
            }

            return string.Join(" ", token.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
        
        /// <summary>
        /// Sums resource type values from a list of code DTOs.
        /// If resourceTypes is null, sums all resource type values.
        /// Otherwise, only sums values for the specified resource types.
        /// </summary>
        public static decimal SumResourceTypeValuesFromCodes(
            IReadOnlyList<CodeDto> codes,
            ResourceTypeReference resourceTypes)
        {
            // Codes with a null or empty allocation dictionary add nothing in either branch.
            decimal sum = 0;

            if (resourceTypes == null)
            {
                // If no resource types specified, sum all resource type values
                foreach (var code in codes)
                {
                    var resourceTypeAmountAllocated = code.ResourceTypeAmountAllocated;
                    if (resourceTypeAmountAllocated != null && resourceTypeAmountAllocated.Count > 0)
                    {
                        sum += resourceTypeAmountAllocated.Values.Sum();
                    }
                }

                return sum;
            }
            else
            {
                // Sum only specified resource type values
                foreach (var code in codes)
                {
                    var resourceTypeAmountAllocated = code.ResourceTypeAmountAllocated;

                    if (resourceTypeAmountAllocated == null || resourceTypeAmountAllocated.Count == 0)
                    {
                        continue;
                    }

                    // Example: allocations {L: 10, M: 5}, where resourceTypes.Contains accepts L
                    // but not M, add 10.
                    foreach (var kvp in resourceTypeAmountAllocated)
                    {
                        if (resourceTypes.Contains(kvp.Key))
                        {
                            sum += kvp.Value;
                        }
                    }
                }
            }

            return sum;
        }
    }
}
