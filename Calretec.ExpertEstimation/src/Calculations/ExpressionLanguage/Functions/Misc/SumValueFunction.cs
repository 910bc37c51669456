/*
 * Sums an attribute over the take-off lines named by line references and hands the totalling to
 * BaseSumValue.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    using System.ComponentModel;
    using System.Linq;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Interfaces;

    public static class SumValueFunction
    {
        [Description("Sums the values of a specified Attribute Name on the specified lines.")]
        [FunctionAvailableInTakeOff]
        public static decimal? Function(
            TakeOffLineCalculationContext context,
            [Description("The lines to sum")] LineReference[] references,
            [Description("The name of the Attribute Name to sum, in double inverted commas")] StringConstantReference attributeName)
        {
            // Draws from all of the parent's lines and excludes the current line even when it is
            // referenced, so a line never sums itself. The query is deferred and runs only when
            // BaseSumValue enumerates it.
            var relevantLines = context.ParentContext.AllLines.Where(l => LineReference.AnyContain(references, l.LineNumber) && l.LineNumber != context.LineNumber);

            return BaseSumValue.CalculateSum(context, references, relevantLines, attributeName);
        }
    }
}
