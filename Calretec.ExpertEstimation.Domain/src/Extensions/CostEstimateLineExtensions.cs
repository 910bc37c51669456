/*
 * Converts cost estimate lines to DTOs and rewrites a copied line's formula for paste.
 * GetUpdatedFormula first renames references to pasted global defines and take-off sets whose
 * names changed on resolution, then has the formula transformer shift line references from the
 * copied line's number to the target line's number.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class CostEstimateLineExtensions
    {
        public static CostEstimateLineDto[] ToDtos(this IEnumerable<ICostEstimateLine> these) =>
            these.Select(ToDto).ToArray();

        /// <summary>
        /// The DTO Name comes from Description, and quantity, production and number are the entered
        /// values.
        /// </summary>
        public static CostEstimateLineDto ToDto(this ICostEstimateLine @this) => new CostEstimateLineDto
        {
            Id = @this.Id,
            LineNumber = @this.LineNumber,
            Name = @this.Description,
            Formula = @this.Formula,
            IsExcluded = @this.IsExcluded,
            Quantity = @this.EnteredQuantity,
            Production = @this.EnteredProduction,
            Number = @this.EnteredNumber,
            ResourceId = @this.ResourceId,
            MatrixItemIdentifier = @this.MatrixItemIdentifier,
            Highlight = @this.Highlight,
            IsBold = @this.IsBold,
            IsUnderlined = @this.IsUnderlined,
            IsItalics = @this.IsItalics,
            Tags = @this.Tags
        };

        public static string GetUpdatedFormula(this ICostEstimateLine @this,                                               
                                               IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer,
                                               CostEstimateLineClipboardModel model,
                                               IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines,
                                               IEnumerable<TakeOffSetPasteRequest> newTakeOffSets)
        {

            // The formula comes from the clipboard model; the target line supplies only its line
            // number.
            var formula = model.Formula;

            // A null, empty or whitespace formula is returned as it is, with no transformation.
            if (!string.IsNullOrWhiteSpace(formula))
            {
                if (newGlobalDefines != null)
                {
                    //collect mappings for defines and then do the replacement
                    var defineMapping = newGlobalDefines.ToDictionary(r => r.PastedName.ToUpperInvariant(), r => r.ResolvedName.ToUpperInvariant());

                    // Take-off set renames join the mapping only when global define requests were
                    // supplied.
                    var takeOffSetNameDictionary = newTakeOffSets.GetOldToNewMapping();

                    defineMapping.AddRange(takeOffSetNameDictionary);

                    // Identity mappings are dropped; for example X to X and Y to Y2 leave only Y
                    // to Y2, and when none remain the transformer is not called.
                    var definesThatNeedToBeReplaced = defineMapping.Where(kvp => kvp.Key != kvp.Value).ToDictionary(i => i.Key, i => i.Value);

                    if (definesThatNeedToBeReplaced.Any())
                        formula = formulaTransformer.TransformDefineReferences(formula,
                                                                               definesThatNeedToBeReplaced);
                }

                // Line references are shifted even when no define requests were passed.
                formula = formulaTransformer.TransformLineReferencesForPaste(formula, @this.LineNumber, model.LineNumber);
            }

            return formula;

        }
    }
}
