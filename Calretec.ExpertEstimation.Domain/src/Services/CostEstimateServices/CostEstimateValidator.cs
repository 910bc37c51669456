/*
 * Extension methods that reject cost estimate lines sharing a line number, for three kinds of line
 * model. A further check decides whether a total estimate and a quantity allow a prorata change.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.CostEstimateServices
{
    public static class CostEstimateValidator
    {
        public static void ValidateEstimateLines(this System.Collections.Generic.IEnumerable<ICostEstimateLine> lines)
        {
            ValidateLineNumbers(lines.GroupBy(line => line.LineNumber));
        }
        public static void ValidateEstimateLines(this System.Collections.Generic.IEnumerable<CostEstimateLineDto> lines)
        {
            ValidateLineNumbers(lines.GroupBy(line => line.LineNumber));
        }
        public static void ValidateEstimateLines(this System.Collections.Generic.IEnumerable<Calretec.ExpertEstimation.ClipboardModel.CostEstimateLineClipboardModel> lines)
        {
            ValidateLineNumbers(lines.GroupBy(line => line.LineNumber));
        }
        /// <summary>
        /// A grouping with more than one line is a duplicate. For line numbers 1, 2, 2, 5, 5 the
        /// message lists "2,5". Empty input passes.
        /// </summary>
        private static void ValidateLineNumbers<T>(System.Collections.Generic.IEnumerable<System.Linq.IGrouping<int, T>> linesGroupedByLineNumber)
        {
            if (linesGroupedByLineNumber.Any(grouping => grouping.Count() > 1))
            {
                throw new ExpertEstimationException($@"Cost Estimate has duplicate line numbers: {string.Join(",", linesGroupedByLineNumber.Where(grouping => grouping.Count() > 1).Select(grouping => grouping.Key))}");

            }
        }

        /// <summary>
        /// Returns true only when the estimate is non-null, represents a total, has a
        /// prorata-eligible line and has a non-zero quantity. For example, a quantity of null or 0
        /// gives false.
        /// </summary>
        public static bool IsEligibleForProrataChange(this ICostEstimate estimate, decimal? quantity)
        {
            if (estimate != null && estimate.EstimateRepresents == Enums.EstimateRepresents.Total)
            {
                if (estimate.Lines.Any(l => l.IsEligibleForProrata) && quantity.HasValue)
                {
                    return quantity.Value != decimal.Zero;
                }
            }
            return false;
        }
    }
}
