/*
 * Turns the current cost-estimate line into a subtotal of those referenced lines that carry a
 * matching tag. It replaces the line's resource usage with the combined usage of those lines and
 * sets its Total to the sum of their Totals. Nothing is returned; the results are written into the
 * context.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Properties;
using System.ComponentModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class SmTagFunction
    {
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [FunctionAvailableInCostEstimate]
        [SummationFunction]
        [Description("Sums the Total of the specified lines where the line includes the specified tag")]
        public static void Function(CostEstimateLineCalculationContext context, [Description("The lines to sum")]LineReference[] references, 
            [Description("The tag, (with or without a wild card of *), in double inverted commas")]StringConstantReference tag)
        {
            // A blank or whitespace-only tag is rejected before any line is read.
            if (tag.StringConstant.IsNullOrWhiteSpace())
            {
                throw new CalculationException(Resources.TagRequiredMessage);
            }

            // Uses the sum-specific message, unlike the quantity-returning functions.
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.SumFunctionInvalidLineReferenceMessage);
            }

            var lines = SummationHelper.GetLinesForTag(context, references, tag.StringConstant).ToArray();
            // Cleared first so the line's usage reflects only the tagged lines and nothing
            // accumulated earlier.
            context.ResourceUsage.Clear();
            // Each tagged line's usage is added at a factor of one, so its quantities are carried
            // over unscaled.
            context.ResourceUsage.AddQuantities(lines.Select(r => r.ResourceUsage), decimal.One);
            context.Total = lines.Sum(s => s.Total);
        }
    }
}
