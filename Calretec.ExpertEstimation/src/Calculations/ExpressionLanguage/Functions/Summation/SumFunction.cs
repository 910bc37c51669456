/*
 * Sums the Totals of referenced lines, with one overload per calculation context: cost estimate,
 * take-off, resource calculation sheet and metric calculation sheet. Each overload first rejects
 * references that end after the current line. It then selects the referenced lines, other than the
 * current one, whose compiled formula is absent or does not carry the
 * ExcludesLineFromOtherFormulas flag. Only the cost-estimate overload also skips excluded lines
 * and carries over resource usage and contribution rate; the others set Total alone. StFunction
 * builds on the cost-estimate overload.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Properties;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class SumFunction
    {
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [FunctionAvailableInCostEstimate]
        [SummationFunction]
        [Description("Sums the Total of the specified lines")]
        public static void Function(Contexts.CostEstimateLineCalculationContext context, [Description("The lines to sum")]params LineReference[] references)
        {
            // Max needs at least one reference. A reference may end exactly at the current line;
            // the filter below then drops the current line itself.
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.SumFunctionInvalidLineReferenceMessage);
            }

            var lines = context.ParentContext.Results.Where(l =>
                LineReference.AnyContain(references, l.LineNumber) && !l.IsExcluded &&
                            l.LineNumber != context.LineNumber  && (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas))
                .ToArray();
            // Cleared before adding so the line's resource usage becomes exactly the combined
            // usage of the chosen lines, each taken at a factor of one.
            context.ResourceUsage.Clear();
            context.ResourceUsage.AddQuantities(lines.Select(r => r.ResourceUsage), decimal.One);
            context.Total = lines.Sum(s => s.Total);
            // The chosen lines' contribution rates are added, not averaged.
            context.ContributionRate = lines.Sum(s => s.ContributionRate);
        }

        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [FunctionAvailableInTakeOff]
        [SummationFunction]
        [Description("Sums the Total of the specified lines")]
        public static void Function(Contexts.TakeOffLineCalculationContext context,[Description("The lines to sum")]params LineReference[] references)
        {
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.SumFunctionInvalidLineReferenceMessage);
            }

            // Take-off lines come from AllLines and have no IsExcluded check; only Total is set.
            var lines = context.ParentContext.AllLines.Where(l => LineReference.AnyContain(references, l.LineNumber) && l.LineNumber != context.LineNumber && (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)).ToArray();
            context.Total = lines.Sum(s => s.Total);
        }

        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [FunctionAvailableInResourceCalculationSheet]
        [SummationFunction]
        [Description("Sums the Total of the specified lines")]
        public static void Function(Contexts.ResourceCalculationSheetLineCalculationContext context, [Description("The lines to sum")]params LineReference[] references)
        {
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.SumFunctionInvalidLineReferenceMessage);
            }

            // Same selection as the take-off overload, applied to the resource calculation sheet's
            // lines.
            var lines = context.ParentContext.AllLines.Where(l => LineReference.AnyContain(references, l.LineNumber) && l.LineNumber != context.LineNumber && (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)).ToArray();
            context.Total = lines.Sum(s => s.Total);
        }

        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [FunctionAvailableInMetricsCalculationSheet]
        [SummationFunction]
        [Description("Sums the Total of the specified lines")]
        public static void Function(Contexts.MetricCalculationSheetLineCalculationContext context, [Description("The lines to sum")]params LineReference[] references)
        {
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.SumFunctionInvalidLineReferenceMessage);
            }

            // Same selection again, applied to the metric calculation sheet's lines.
            var lines = context.ParentContext.AllLines.Where(l => LineReference.AnyContain(references, l.LineNumber) && l.LineNumber != context.LineNumber && (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)).ToArray();
            context.Total = lines.Sum(s => s.Total);
        }
    }
}
