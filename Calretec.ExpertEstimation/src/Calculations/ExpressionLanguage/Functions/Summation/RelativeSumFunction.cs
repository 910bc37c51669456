/*
 * Implements the rsum expression function with one overload per calculation context: cost
 * estimate, take-off, resource calculation sheet and metric calculation sheet. Each overload walks
 * backwards from the current line and sums the Total of the lines above it. The walk stops at the
 * nearest earlier line whose own formula is a relative summation, so consecutive rsum lines split
 * the sheet into blocks. Every overload records the span it read as referenced line numbers. Only
 * the cost estimate overload also drops excluded lines and aggregates resource usage and
 * contribution rate.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Interfaces;
    using Utils;
    using Attributes;
    using Calculations.Contexts;
    using CalculatedEntities;

    [FunctionAlias("rsum")]
    public static class RelativeSumFunction
    {
        /// <summary>
        /// Shared by the Description attribute on all four overloads so they report the same help
        /// text.
        /// </summary>
        public const string Description = "Sums the Total of lines between the current line and the previous usage of RelativeSum";

        [MutuallyExclusiveWithResource, ExcludesLineFromOtherFormulas]
        [FunctionAvailableInCostEstimate]
        [SummationFunction, RelativeSummationFunction]
        [Description(Description)]
        public static void Function(CostEstimateLineCalculationContext context)
        {
            var lines = context.ParentContext.Results
                .OrderByDescending(l => l.LineNumber)
                .SkipWhile(l => l.LineNumber >= context.CurrentLine.LineNumber)
                .TakeWhile(l => l.CompiledFormula == null || !l.CompiledFormula.IsRelativeSummationFormula)
                .Where(l => !l.IsExcluded && (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas))
                .ToArray();

            var referencedLines = lines.Select(l => l.LineNumber).ToArray();

            context.ReferencedLineNumbers = referencedLines.Any() ?
                new List<Range<int>> { new Range<int>(referencedLines.Min(), context.CurrentLine.LineNumber - 1) } :
                new List<Range<int>>();

            // Cleared first so the new totals replace any resource quantities already on this
            // context instead of adding to them.
            context.ResourceUsage.Clear();
            context.ResourceUsage.AddQuantities(lines.Select(r => r.ResourceUsage), decimal.One, false);

            // Sum over an empty selection yields zero, so an rsum directly below another rsum
            // totals zero.
            context.Total = lines.Sum(s => s.Total);
            context.ContributionRate = lines.Sum(s => s.ContributionRate);
        }

        [MutuallyExclusiveWithResource, ExcludesLineFromOtherFormulas]
        [FunctionAvailableInTakeOff]
        [SummationFunction, RelativeSummationFunction]
        [Description(Description)]
        public static void Function(TakeOffLineCalculationContext context)
        {
            // Same backward walk as the cost estimate overload, but over AllLines and with no
            // IsExcluded filter; only Total is aggregated.
            var lines = context.ParentContext.AllLines
                .OrderByDescending(l => l.LineNumber)
                .SkipWhile(l => l.LineNumber >= context.CurrentLine.LineNumber)
                .TakeWhile(l => l.CompiledFormula == null || !l.CompiledFormula.IsRelativeSummationFormula)
                .Where(l => l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)
                .ToArray();

            var referencedLines = lines.Select(l => l.LineNumber).ToArray();

            context.ReferencedLineNumbers = referencedLines.Any() ?
                new List<Range<int>> { new Range<int>(referencedLines.Min(), context.CurrentLine.LineNumber - 1) } :
                new List<Range<int>>();

            context.Total = lines.Sum(s => s.Total);
        }

        [MutuallyExclusiveWithResource, ExcludesLineFromOtherFormulas]
        [FunctionAvailableInResourceCalculationSheet]
        [SummationFunction, RelativeSummationFunction]
        [Description(Description)]
        public static void Function(ResourceCalculationSheetLineCalculationContext context)
        {
            // Identical selection to the take-off overload, run against the resource calculation
            // sheet's lines.
            var lines = context.ParentContext.AllLines
                .OrderByDescending(l => l.LineNumber)
                .SkipWhile(l => l.LineNumber >= context.CurrentLine.LineNumber)
                .TakeWhile(l => l.CompiledFormula == null || !l.CompiledFormula.IsRelativeSummationFormula)
                .Where(l => l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)
                .ToArray();

            var referencedLines = lines.Select(l => l.LineNumber).ToArray();

            context.ReferencedLineNumbers = referencedLines.Any() ?
                new List<Range<int>> { new Range<int>(referencedLines.Min(), context.CurrentLine.LineNumber - 1) } :
                new List<Range<int>>();

            context.Total = lines.Sum(s => s.Total);
        }

        [MutuallyExclusiveWithResource, ExcludesLineFromOtherFormulas]
        [FunctionAvailableInMetricsCalculationSheet]
        [SummationFunction, RelativeSummationFunction]
        [Description(Description)]
        public static void Function(MetricCalculationSheetLineCalculationContext context)
        {
            // Identical selection to the take-off overload, run against the metric calculation
            // sheet's lines.
            var lines = context.ParentContext.AllLines
                .OrderByDescending(l => l.LineNumber)
                .SkipWhile(l => l.LineNumber >= context.CurrentLine.LineNumber)
                .TakeWhile(l => l.CompiledFormula == null || !l.CompiledFormula.IsRelativeSummationFormula)
                .Where(l => l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)
                .ToArray();

            var referencedLines = lines.Select(l => l.LineNumber).ToArray();

            context.ReferencedLineNumbers = referencedLines.Any() ?
                new List<Range<int>> { new Range<int>(referencedLines.Min(), context.CurrentLine.LineNumber - 1) } :
                new List<Range<int>>();

            context.Total = lines.Sum(s => s.Total);
        }
    }
}
