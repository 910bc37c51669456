/*
 * Implements the p formula, which writes a value into a cost estimate line's production column and
 * records the change in the line's actions. It is allowed only in Production mode.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    using System.ComponentModel;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Exceptions;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Properties;

    [FunctionAlias("p")]
    public static class SetProductionFunction
    {
        [Description("Puts the specified value into the production column")]
        [FunctionOutput(FunctionOutputs.Production)]
        [UsedInEstimateMode(CostEstimateCalculationMode.Production)]
        [FunctionAvailableInCostEstimate]
        public static void Function(
            CostEstimateLineCalculationContext functionActionContext,
            [Description("The value to put into the production column")] decimal? production)
        {
            // A null argument is ignored before the mode is checked, so p with no value never
            // throws in any mode.
            if (!production.HasValue)
            {
                return;
            }

            // Unlike n, Time mode is rejected here, and the error names p and the Production mode.
            if (functionActionContext.ParentContext.EstimateMode != CostEstimateCalculationMode.Production)
            {
                throw new ParserException(string.Format(Resources.AvailableInSpecificEstimateModeFormattedString, "p", "Production"));
            }

            functionActionContext.CalculatedProduction = production.Value;
            functionActionContext.Actions.Add("Set production to {0}".FormatWith(production));
        }
    }
}
