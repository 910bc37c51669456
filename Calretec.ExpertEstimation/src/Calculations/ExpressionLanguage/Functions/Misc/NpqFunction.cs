/*
 * Formula function npq, which takes number, production and quantity in that order and writes each
 * into the same-named calculated column of the current cost estimate line. It then logs the three
 * values as an action. Its sibling functions write the same three columns and differ only in
 * argument order. It acts only when all three arguments have values and the estimate is in
 * Production mode.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Properties;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    public static class NpqFunction
    {
        [FunctionOutput(FunctionOutputs.Number
                        | FunctionOutputs.Production
                        | FunctionOutputs.Quantity)]
        [UsedInEstimateMode(CostEstimateCalculationMode.Production)]
        [FunctionAvailableInCostEstimate]
        [Description("Puts the specified number, production and quantity values into the respective calculated columns"
        )]
        public static void Function(CostEstimateLineCalculationContext context,
            [Description("The value to put into the number column")]
            decimal? number,
            [Description("The value to put into the production column")]
            decimal? production,
            [Description("The value to put into the quantity column")]
            decimal? quantity)
        {
            // If any argument is null, the function returns silently before the mode check. In
            // that case, even in a non-Production estimate, the line is left unchanged and no
            // error is raised. Zero values pass.
            if (!quantity.HasValue || !production.HasValue || !number.HasValue) return;

            // The mode is checked at run time. The error names the function as npq and the
            // required mode as Production.
            if (context.ParentContext.EstimateMode != CostEstimateCalculationMode.Production)
                throw new ParserException(
                    string.Format(Resources.AvailableInSpecificEstimateModeFormattedString, "npq", "Production"));

            // Each column takes the argument of the same name. For example, npq(2, 8, 40) sets
            // number to 2, production to 8 and quantity to 40.
            context.CalculatedProduction = production.Value;
            context.CalculatedNumber = number.Value;
            context.CalculatedQuantity = quantity.Value;
            // The logged values follow this function's argument order.
            context.Actions.Add(
                "Set number, production and quantity to {0}, {1} and {2} respectively"
                    .FormatWith(number.Value,
                        production.Value,
                        quantity.Value
                    ));
        }
    }
}
