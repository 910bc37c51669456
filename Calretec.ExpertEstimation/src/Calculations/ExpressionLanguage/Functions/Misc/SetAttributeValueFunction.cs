/*
 * Lets a cost estimate formula write a value into one of a matrix item's output attributes. It
 * rejects use outside a matrix item cost estimate line, an empty attribute name, and names that
 * are not among the item's output attributes. It then stores the value under the upper-cased name
 * in the parent's variables, also makes it the line's calculated quantity, and records both
 * changes as actions.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    using System.ComponentModel;
    using System.Linq;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
    using Calretec.ExpertEstimation.Exceptions;
    using Calretec.ExpertEstimation.Extensions;

    public static class SetAttributeValueFunction
    {
        [Description("Sets the value of an Output Matrix Attribute")]
        [AvailableOnlyInMatrixCostEstimate]
        [FunctionAvailableInCostEstimate]
        public static void Function(
            CostEstimateLineCalculationContext functionActionContext,
            [Description("Output Matrix Attribute to set the value of")] string attribute,
            [Description("New value of the Output Matrix Attribute")] decimal? value)
        {
            // The parameter is typed as the general line context, so this type test is what
            // obtains the matrix-specific context and its parent matrix item.
            if (!(functionActionContext is MatrixItemCostEstimateLineCalculationContext matrixItemCostEstimateLineCalculationContext))
            {
                throw new ParserException("The SetAttributeValue formula is only valid for Matrix Item Cost Estimate.");
            }

            if (string.IsNullOrWhiteSpace(attribute))
            {
                throw new ParserException("Attribute parameter cannot be empty or white space.");
            }

            // Name matching ignores case because keys and the argument are both upper-cased, so
            // "width" matches a key "Width".
            if (!matrixItemCostEstimateLineCalculationContext.ParentMatrixItemContext.OutputAttributes.Keys.Select(k => k.ToUpper()).ToHashSet().Contains(attribute.ToUpper()))
            {
                throw new ParserException("{0} is not a Output Matrix Attribute.".FormatWith(attribute));
            }

            // A null value passes every check but changes nothing, so an unknown name still throws
            // even when no value is given.
            if (!value.HasValue)
            {
                return;
            }

            // Stored upper-cased, consistent with the case-insensitive check above.
            matrixItemCostEstimateLineCalculationContext.ParentContext.Variables.SetMatrixAttributeValue(attribute.ToUpper(), value.Value);
            matrixItemCostEstimateLineCalculationContext.CalculatedQuantity = value.Value;
            matrixItemCostEstimateLineCalculationContext.Actions.Add("Set output matrix attribute {0} to {1}".FormatWith(attribute, value.Value));
            matrixItemCostEstimateLineCalculationContext.Actions.Add("Set quantity to {0}".FormatWith(value.Value));
        }
    }
}
