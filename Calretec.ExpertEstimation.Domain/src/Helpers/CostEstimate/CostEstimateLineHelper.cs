/*
 * Rewrites the formula of a pasted cost estimate line: references to renamed defines are replaced
 * first, then line references are shifted when the line lands at a different number.
 * GetChangedDefines builds the mapping that GetUpdatedFormula takes, from pasted global defines
 * and take-off sets, upper-casing both names and keeping only entries whose name actually changed.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Helpers.CostEstimate
{
    class CostEstimateLineHelper
    {
        public static string GetUpdatedFormula(string formula, int newLineNumber, int previousLineNumber, IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer, IReadOnlyDictionary<string, string> changedDefineMappings)
        {
            // Null, empty or whitespace formulas come back unchanged and the transformer is never
            // called.
            if (string.IsNullOrWhiteSpace(formula))
            {
                return formula;
            }

            // A null or empty mapping skips the define rewrite. Define names are rewritten before
            // line references are shifted.
            if (changedDefineMappings != null && changedDefineMappings.Any())
            {
                formula = formulaTransformer.TransformDefineReferences(formula, changedDefineMappings);
            }

            if (newLineNumber != previousLineNumber)
            {
                formula = formulaTransformer.TransformLineReferencesForPaste(formula, newLineNumber, previousLineNumber);
            }

            return formula;
        }

        public static IReadOnlyDictionary<string, string> GetChangedDefines(IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines, IEnumerable<TakeOffSetPasteRequest> newTakeOffSets)
        {
            // ToDictionary throws if two pasted names match after upper-casing, such as "a" and
            // "A".
            var mappings = newGlobalDefines
                .ToDictionary(r => r.PastedName.ToUpperInvariant(), r => r.ResolvedName.ToUpperInvariant());

            // merge take off set mappings with define mappings 
            mappings.AddRange(newTakeOffSets.GetOldToNewMapping());

            // we only want to rename defines that have changed names
            return mappings.Where(kvp => kvp.Key != kvp.Value).ToDictionary(i => i.Key, i => i.Value);
        }
    }
}
