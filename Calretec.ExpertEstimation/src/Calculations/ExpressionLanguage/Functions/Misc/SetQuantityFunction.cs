/*
 * Implements the q formula, which sets a cost estimate line's calculated quantity and logs it,
 * with no estimate mode restriction.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    using System.ComponentModel;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Extensions;

    [FunctionAlias("q")]
    public static class SetQuantityFunction
    {
        [Description("Puts the specified value into the Quantity column")]
        [FunctionAvailableInCostEstimate]
        public static void Function(
            CostEstimateLineCalculationContext functionActionContext,
            [Description("The value to put into the Quantity column")] decimal? quantity)
        {
            // Null leaves both the quantity and the action list untouched, while any value, zero
            // included, overwrites the quantity.
            if (quantity.HasValue)
            {
                functionActionContext.CalculatedQuantity = quantity.Value;
                functionActionContext.Actions.Add("Set Quantity to {0}".FormatWith(quantity));
            }
        }
    }
}
