/*
 * Formula function pqn, which takes production, quantity and number in that order and writes each
 * into the same-named calculated column of the current cost estimate line. It then records the
 * three values in the line's actions. The function requires all three arguments to have values and
 * the estimate to be in Production mode. Otherwise it returns or throws without writing anything.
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
    public static class PqnFunction
    {
        [FunctionOutput(FunctionOutputs.Number
            | FunctionOutputs.Production
            | FunctionOutputs.Quantity)]
        [UsedInEstimateMode(CostEstimateCalculationMode.Production)]
        [FunctionAvailableInCostEstimate]

        [Description("Puts the specified production, quantity and number values into the respective calculated columns"
        )]
        public static void Function(CostEstimateLineCalculationContext context,
            [Description("The value to put into the production column")]
            decimal? production,
            [Description("The value to put into the quantity column")]
            decimal? quantity,
            [Description("The value to put into the number column")]
            decimal? number)
        {
            // Any null argument ends the call here, before the mode check, with the line unchanged
            // and no error. Zero passes.
            if (!quantity.HasValue || !production.HasValue || !number.HasValue) return;

            // A non-Production estimate raises a ParserException naming pqn.
            if (context.ParentContext.EstimateMode != CostEstimateCalculationMode.Production)
                throw new ParserException(
                    string.Format(Resources.AvailableInSpecificEstimateModeFormattedString, "pqn", "Production"));

            // Each column takes the argument of the same name. For example, pqn(8, 40, 2) sets
            // production to 8, quantity to 40 and number to 2.
            context.CalculatedProduction = production.Value;
            context.CalculatedQuantity = quantity.Value;
            context.CalculatedNumber = number.Value;
            // The log lists the values in pqn argument order.
            context.Actions.Add(
                "Set production, quantity and number to {0}, {1} and {2} respectively"
                    .FormatWith(production.Value,
                        quantity.Value,
                        number.Value
                    ));
        }
    }
}
