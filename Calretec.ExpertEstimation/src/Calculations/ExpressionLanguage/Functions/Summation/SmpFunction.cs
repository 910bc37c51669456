/*
 * Implements the smp function, which sums the CalculatedProduction of the referenced cost estimate
 * lines. It is allowed only when the estimate mode is Production. It applies the same reference
 * check and line filters as smn.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    using System.ComponentModel;
    using System.Linq;
    using Contexts;
    using Enums;
    using Exceptions;
    using Interfaces;
    using Properties;
    using Attributes;

    public static class SmpFunction
    {
        [UsedInEstimateMode(CostEstimateCalculationMode.Production)]
        [FunctionAvailableInCostEstimate]
        [Description("Sums the Production values of the specified lines")]
        public static decimal? Function(CostEstimateLineCalculationContext context,
            [Description("The lines to sum")]params LineReference[] references)
        {
            // Rejects any reference whose end lies past the current line; an end equal to the
            // current line is accepted.
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);
            }

            // Unlike smn, Time mode is refused here, and the message names the single permitted
            // mode.
            if (context.ParentContext.EstimateMode != CostEstimateCalculationMode.Production)
            {
                throw new ParserException(
                    string.Format(Resources.AvailableInSpecificEstimateModeFormattedString, "smp", nameof(CostEstimateCalculationMode.Production)));
            }

            // The current line, excluded lines and lines whose formula opts out of other formulas
            // are skipped before CalculatedProduction is summed.
            return context.ParentContext.Results
                .Where(l => LineReference.AnyContain(references, l.LineNumber) &&
                    l.LineNumber != context.LineNumber &&
                    !l.IsExcluded &&
                    (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas))
                .ToArray()
                .Sum(l => l.CalculatedProduction);
        }
    }
}
