/*
 * Formula function nqp, which takes number, quantity and production in that order and writes each
 * into the same-named calculated column of the current cost estimate line. It then logs the values
 * as an action. It acts only when all three arguments have values and the estimate is in
 * Production mode. Otherwise it either returns without change or throws.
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
    public static class NqpFunction
    {
        [FunctionOutput(FunctionOutputs.Number
            | FunctionOutputs.Production
            | FunctionOutputs.Quantity)]
        [UsedInEstimateMode(CostEstimateCalculationMode.Production)]
        [FunctionAvailableInCostEstimate]

        [Description("Puts the specified number, quantity and production values into the respective calculated columns"
        )]
        public static void Function(CostEstimateLineCalculationContext context,
            [Description("The value to put into the number column")]
            decimal? number,
            [Description("The value to put into the quantity column")]
            decimal? quantity,
            [Description("The value to put into the production column")]
            decimal? production)
        {
            // A null in any argument makes the function return before the mode check, leaving the
            // line untouched without an error. Zero is accepted.
            if (!quantity.HasValue || !production.HasValue || !number.HasValue) return;

            // Outside Production mode this throws a ParserException naming nqp.
            if (context.ParentContext.EstimateMode != CostEstimateCalculationMode.Production)
                throw new ParserException(
                    string.Format(Resources.AvailableInSpecificEstimateModeFormattedString, "nqp", "Production"));

            // Each column takes the argument of the same name. For example, nqp(2, 40, 8) sets
            // number to 2, quantity to 40 and production to 8.
            context.CalculatedProduction = production.Value;
            context.CalculatedQuantity = quantity.Value;
            context.CalculatedNumber = number.Value;
            // The message lists the values in nqp argument order.
            context.Actions.Add(
                "Set number, quantity and production to {0}, {1} and {2} respectively"
                    .FormatWith(number.Value,
                        quantity.Value,
                        production.Value
                    ));
        }
    }
}
