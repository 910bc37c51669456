/*
 * Implements the n formula, which writes a value into a cost estimate line's number column and
 * logs the change in the line's actions. It is allowed only when the estimate runs in Production
 * or Time mode.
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

    [FunctionAlias("n")]
    public static class SetNumberFunction
    {
        [Description("Puts the specified value into the number column")]
        [FunctionOutput(FunctionOutputs.Number)]
        [UsedInEstimateMode(CostEstimateCalculationMode.Production)]
        [UsedInEstimateMode(CostEstimateCalculationMode.Time)]
        [FunctionAvailableInCostEstimate]
        public static void Function(
            CostEstimateLineCalculationContext functionActionContext,
            [Description("The value to put into the number column")] decimal? number)
        {
            // A null argument returns before the mode check, so it never throws, whatever the
            // mode.
            if (!number.HasValue)
            {
                return;
            }

            // Any mode other than Production or Time is rejected with a parse error that names the
            // n function.
            if (functionActionContext.ParentContext.EstimateMode != CostEstimateCalculationMode.Production && functionActionContext.ParentContext.EstimateMode != CostEstimateCalculationMode.Time)
            {
                throw new ParserException(string.Format(Resources.AvailableInProductionAndTimeModeFormattedString, "n"));
            }

            functionActionContext.CalculatedNumber = number.Value;
            // The nullable number holds a value here, so the action text shows the number itself.
            functionActionContext.Actions.Add("Set number to {0}".FormatWith(number));
        }
    }
}
