/*
 * Returns, as the current line's quantity, the sum of CalculatedQuantity over the referenced
 * cost-estimate lines whose tag matches the given pattern. Unlike SmTagFunction, it leaves the
 * line's Total and resource usage untouched. It also reports line reference errors with the
 * general function message.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Properties;
using System.ComponentModel;
using System.Linq;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class SmqTagFunction
    {
        [FunctionOutput(FunctionOutputs.Quantity)]
        [FunctionAvailableInCostEstimate]
        [Description("Sums the Quantity of the specified lines where the line includes the specified tag")]
        public static decimal? Function(CostEstimateLineCalculationContext context, [Description("The lines to sum")] LineReference[] references,
            [Description("The tag, (with or without a wild card of *), in double inverted commas")]
            StringConstantReference
                tag)
        {
            // The tag must contain some non-whitespace text.
            if (tag.StringConstant.IsNullOrWhiteSpace())
            {
                throw new CalculationException(Resources.TagRequiredMessage);
            }

            // References may not reach past the current line.
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);
            }

            // Lines are chosen by SummationHelper.GetLinesForTag; tagged lines with quantities 3
            // and 4.5 give 7.5.
            return SummationHelper.GetLinesForTag(context, references, tag.StringConstant)
                .Sum((ICostEstimateLineCalculationResult line) => line.CalculatedQuantity);
        }
    }
}
