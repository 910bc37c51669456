using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Helpers.CostEstimates
{
    public static class CostEstimateHelper
    {
        /// <summary>
        /// Adjusts a ICostEstimateLine's entered quantity to fit with a Cost Estimate scheduled item
        /// </summary>
        public static void AdjustLineQuantitiesForEstimateRepresents(
            EstimateRepresents estimateRepresents,
            IEnumerable<ICostEstimateLine> estimateLines,
            ICostEstimateCalculationResult costEstimateCalculationResult,
            decimal? scheduleItemQuantity)
        {
            foreach (var line in estimateLines)
            {
                // Lines without a matching calculation result, or without an entered quantity, are
                // left unchanged.
                var result = costEstimateCalculationResult.LineResults.FirstOrDefault(r => r.Id == line.Id);

                if (result?.ResourceQuantity == null || line.EnteredQuantity == null)
                    continue;

                // Don't enable this by default, in the scheduled item batches the lines contributing lines will only
                // have 'IsContributing' flag set if the scheduled item that the batch belongs to, estimates the parent resource. As a result
                // the line quantity adjusting will ony be done if we work with the contributing line. It is more ideal to let the
                // user decide whether a contributing line's original value should be devided by the scheduled item quantity
                // in the IsContributing flag has been set to true
                if (result.IsContributingLine && result.CompiledFormula != null)
                    continue;

                // Lines of an estimate representing the total (a batch) are divided by the schedule item quantity and other representations
                // multiplied, e.g. 100 over a quantity of 4 gives 25 for Total and 400 otherwise.
                // A null quantity makes the result null; a zero quantity throws
                // DivideByZeroException for Total.
                line.EnteredQuantity = estimateRepresents == EstimateRepresents.Total
                    ? line.EnteredQuantity / scheduleItemQuantity
                    : line.EnteredQuantity * scheduleItemQuantity;
            }
        }
    }
}
