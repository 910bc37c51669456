/*
 * Selects the lines a summing formula should read. GetLines filters the parent's cost-estimate
 * results. GetLinesForTag narrows those to lines carrying a tag that fits a pattern and may post a
 * wildcard warning. GetTakeOffLinesForUnit filters take-off lines by unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared
{
    public static class SummationHelper
    {
        /// <summary>
        /// A line is taken when it is not the current one, its compiled formula does not exclude it
        /// from other formulas, it is not excluded, and some reference covers its line number.
        /// </summary>
        public static IEnumerable<ICostEstimateLineCalculationResult> GetLines(ICostEstimateLineCalculationContext context, LineReference[] references) => context.ParentContext.Results.Where(l => l.LineNumber != context.LineNumber
                                                                                                                                                                                                         && (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)
                                                                                                                                                                                                         && !l.IsExcluded && references.AnyContain(l.LineNumber));

        public static IEnumerable<ITakeOffLineCalculationResult> GetTakeOffLinesForUnit(ITakeOffLineCalculationContext context, LineReference[] references, string wildcardMatchUnit)
        {
            var matcher = WildcardMatch.CreateCaseInsensitiveMatcher(wildcardMatchUnit);

            // Unlike GetLines, this applies no exclusion flags; a null unit is compared as empty
            // text.
            return context.ParentContext.AllLines.Where(l => l.LineNumber != context.LineNumber
                                                             && references.AnyContain(l.LineNumber) && matcher.IsMatch(l.Unit ?? string.Empty))
                                                 .ToArray();
        }

        public static IEnumerable<ICostEstimateLineCalculationResult> GetLinesForTag(ICostEstimateLineCalculationContext context, LineReference[] references, string tagStringConstant)
        {
            var matcher = WildcardMatch.CreateCaseInsensitiveProjectMessageMatcher(tagStringConstant);

            // Each result is paired with the parent's line value of the same number to reach its
            // tags; a result without such a line value is dropped by the join.
            var lines = GetLines(context, references)
                        .Join(context.ParentContext.Lines.Values, line => line.LineNumber, lineValue => lineValue.LineNumber, (line, lineValue) => new { line, lineValue })
                        .Where(a => a.lineValue.Tags.ExtractTags().Where(t => matcher.IsMatch(t)).Count() > 0).Select(a => a.line)
                        .ToArray();

            // ToArray above must run first, because the matcher's counters fill only while the
            // query is enumerated and the warning decision reads them.
            WildcardMatch.RaiseProjectMessageIfRequired(matcher, tagStringConstant, context);

            return lines;
        }
    }
}
