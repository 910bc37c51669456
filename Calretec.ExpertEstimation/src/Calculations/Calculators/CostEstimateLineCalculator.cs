/*
 * Computes one estimate line's derived figures in place on its result object. It clears the
 * result, seeds quantity, production and number from the entered values according to the estimate
 * mode, and runs the line formula through the context's executor. It then prices the line from
 * either a matrix item or a resource. Resource quantity feeds the total, and the total feeds the
 * contribution rate, so those steps must run in that order. Problems are added as project messages
 * to the shared context rather than thrown to the caller.
 */
using System.Linq;

using JetBrains.Annotations;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate;

using static Calretec.ExpertEstimation.Extensions.DecimalExtensions;

// ReSharper disable UseStringInterpolation

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    /// <summary>
    /// Calculates the calculated properties of a <see cref="ICostEstimateLine"/>
    /// </summary>
    /// <remarks>
    /// This class and the <see cref="CostScheduleLineFormulaExecutor" /> are two of the very core classes of the
    /// system and amongst the most performance sensitive. Be extremely careful what you call here it is literally
    /// called for EVERY line in the cost estimate and cost schedule in the system when it is calculated, potentially
    /// hundreds of times a second during, for example, resource calculations, where every record in an estimate
    /// is having its calculated rates recalculated.
    /// </remarks>
    [PublicAPI]
    public class CostEstimateLineCalculator : ICostEstimateLineCalculator
    {
        /// <inheritdoc />
        public void Calculate(ICostEstimateCalculationContext costEstimateContext,
            ICostEstimateLine line,
            ICostEstimateLineCalculationResult lineResult)
        {
            // Any exception raised below is caught at the end and reported as a project message
            // for this line.
            try
            {
                var estimateMode = costEstimateContext.EstimateMode;

                // Clearing first means nothing from an earlier calculation of this result
                // survives, so every branch below starts from null totals and rates and empty
                // usage collections.
                ResetResult(lineResult);

                lineResult.CalculatedQuantity = line.EnteredQuantity;

                // Quantity and Time modes fix production at 1 and ignore the entered value; other
                // modes use it as entered. With production 1, CalculateLineQuantity reduces to
                // quantity times number.
                lineResult.CalculatedProduction = estimateMode switch
                {
                    CostEstimateCalculationMode.Quantity or CostEstimateCalculationMode.Time => 1,
                    _ => line.EnteredProduction
                };

                // Only Quantity mode forces number to 1. In Time mode the entered number is still
                // used: quantity 8, production 1 and number 3 give a resource quantity of 24.
                lineResult.CalculatedNumber = estimateMode switch
                {
                    CostEstimateCalculationMode.Quantity => 1,
                    _ => line.EnteredNumber
                };

                lineResult.IsExcluded = line.IsExcluded;

                // The shown executors return a project message when the compiled formula is
                // invalid or raises a parser error. They return null otherwise, including when the
                // line has no formula.
                var exception = costEstimateContext
                    .LineFormulaExecutor
                    .Execute(costEstimateContext, lineResult);

                if (exception != null)
                {
                    // A failed formula leaves the line with zero quantities and no total or
                    // contribution. It records the error text on the result and skips pricing
                    // entirely.
                    lineResult.CalculatedQuantity = 0;
                    lineResult.CalculatedProduction = 0;
                    lineResult.CalculatedNumber = 0;
                    lineResult.ResourceQuantity = null;
                    lineResult.Total = null;
                    lineResult.ContributionRate = null;
                    lineResult.FormulaError = exception.Details;
                    costEstimateContext.ProjectMessages.Add(exception);
                }
                else
                {
                    CalculateCostEstimateLine(costEstimateContext, line, lineResult);
                }
            }
            // set the cost estimate line as invalid with exception details
            catch (System.Exception ex)
            {
                // This is logged only at debug level. The report the user sees is the project
                // message added next, which carries the formatted exception and its innermost
                // message.
                Serilog.Log.Debug(ex, 
                    "[CostEstimateLineCalculator][Calculate] error when calculating line {lineNumber} for {formula} parent code {parentCode}",
                    line.LineNumber,
                    line.Formula, costEstimateContext.ParentCode);

                costEstimateContext.ProjectMessages.Add(new CostEstimateLineExceptionProjectMessage(costEstimateContext.ProjectMessageSource, 
                    costEstimateContext.ViewTarget, ex.Format(), ex.InnermostExceptionMessage(), costEstimateContext.ContextId, 
                    costEstimateContext.ParentCode, lineResult.LineNumber, lineResult.Id));
            }
        }

        /// <summary>
        /// Matrix items take precedence: when a line names one, its resource ID is never consulted.
        /// A line with neither keeps the null rate, total and contribution set by ResetResult.
        /// </summary>
        private void CalculateCostEstimateLine(ICostEstimateCalculationContext costEstimateContext,
            ICostEstimateLine line,
            ICostEstimateLineCalculationResult lineResult)
        {
            if (line.MatrixItemIdentifier != null)
            {
                // Finds the line's matrix by name, then requires exactly one result with the
                // matching item name. No match or several matches make Single throw, and Calculate
                // turns that into a project message.
                var matrixItemResult = costEstimateContext
                    .MatrixItemResultsByMatrixName[line.MatrixItemIdentifier.MatrixName]
                    .Results
                    .Single(r => r.MatrixItemName.Equals(line.MatrixItemIdentifier.MatrixItemName));

                CalculateLineQuantity(lineResult);

                // A matrix item without a calculated rate prices the line at zero instead of
                // leaving the rate null.
                lineResult.ResourceRate = matrixItemResult.CalculatedRate ?? 0;

                CalculateUsageBasedOnMatrixItem(matrixItemResult, line, lineResult);

                CalculateLineTotal(lineResult);

                CalculateContributionRate(lineResult, costEstimateContext.ParentQuantity, costEstimateContext.EstimateRepresents);

                return;
            }

            // An empty GUID is treated the same as having no resource.
            if (line.ResourceId.HasValue && line.ResourceId.Value != System.Guid.Empty)
            {
                var resourceResult = costEstimateContext.CalculatedResourcesById.GetValueOrDefault(line.ResourceId.Value);

                if (resourceResult != null)
                {
                    lineResult.ResourceRate = resourceResult.CalculatedRate;

                    // Pricing goes ahead if any quantity is present, whether seeded from the entry
                    // or set by the formula. Otherwise the line is flagged as a resource with no
                    // quantity and keeps a null total.
                    if (lineResult.CalculatedQuantity != null ||
                        lineResult.ResourceQuantity != null ||
                        line.EnteredQuantity != null)
                    {
                        CalculateLineQuantity(lineResult);
                        CalculateResourceUsage(lineResult, resourceResult.ResourceUsage);
                        CalculateLineTotal(lineResult);
                        CalculateContributionRate(lineResult, costEstimateContext.ParentQuantity, costEstimateContext.EstimateRepresents);
                    }
                    else
                    {
                        costEstimateContext.ProjectMessages.Add(
                            new CostEstimateLineResourceWithNoQuantityProjectMessage(costEstimateContext.ProjectMessageSource,
                                costEstimateContext.ViewTarget, line.LineNumber, costEstimateContext.ContextId,
                                costEstimateContext.ParentCode, line.Id));
                    }
                }
                else
                {
                    // The line names a resource that is absent from the calculated resources, so
                    // the line is reported and left unpriced.
                    costEstimateContext.ProjectMessages.Add(
                        new CostEstimateLineResourceDoesNotExistProjectMessage(costEstimateContext.ProjectMessageSource, 
                            costEstimateContext.ViewTarget, line.ResourceId.ToString(), line.LineNumber, costEstimateContext.ContextId, 
                            costEstimateContext.ParentCode, line.Id));
                }
            }
        }

        private static void CalculateLineQuantity(ICostEstimateLineCalculationResult lineResult)
        {
            // Resource quantity is quantity divided by production, times number; for example 100 /
            // 20 * 2 = 10. A null or zero production gives 0 instead of dividing. A null quantity
            // or number makes the result null through lifted decimal arithmetic.
            lineResult.ResourceQuantity = !lineResult.CalculatedProduction.IsNullOrZero()
                ? (lineResult.CalculatedQuantity / lineResult.CalculatedProduction) * lineResult.CalculatedNumber
                : 0;
        }

        private static void CalculateLineTotal(ICostEstimateLineCalculationResult lineResult)
        {
            // A non-null Total is kept. Because ResetResult nulled it, such a value was assigned
            // after the reset, so only unset totals are derived as resource quantity times rate.
            if (lineResult.Total == null)
            {
                lineResult.Total = lineResult.ResourceQuantity * lineResult.ResourceRate;
            }
        }

        /// <summary>
        /// When the estimate represents a rate, the total is used as is. Otherwise it is spread
        /// over the parent quantity: a total of 500 over a parent quantity of 20 gives 25.
        /// </summary>
        private static void CalculateContributionRate(ICostEstimateLineCalculationResult lineResult, decimal? parentQuantity, EstimateRepresents estimateRepresents)
        {
            // A null or zero total or parent quantity gives a contribution of 0, which also keeps
            // the division below from ever dividing by zero.
            if (lineResult.Total.IsNullOrZero() || parentQuantity.IsNullOrZero())
            {
                lineResult.ContributionRate = 0;
                return;
            }

            // Numerator is the amount as summary lines 
            lineResult.ContributionRate = estimateRepresents == EstimateRepresents.Rate
                ? lineResult.Total
                : lineResult.Total / parentQuantity;
        }

        /// <summary>
        /// Returns every calculated figure to null and empties the resource usage and
        /// referenced-define collections, so the same result object can be recalculated.
        /// </summary>
        private void ResetResult(
            ICostEstimateLineCalculationResult lineResult)
        {
            lineResult.Total = null;
            lineResult.ContributionRate = null;
            lineResult.ResourceRate = null;
            lineResult.ResourceUsage.Clear();
            lineResult.ReferencedDefines.Clear();

            lineResult.CalculatedQuantity = null;
            lineResult.CalculatedProduction = null;
            lineResult.CalculatedNumber = null;
            lineResult.ResourceQuantity = null;
        }

        private void CalculateResourceUsage(
            ICostEstimateLineCalculationResult lineResult, ResourceUsage resourceUsage)
        {
            // Excluded lines still get a total and contribution rate, but they add nothing to
            // resource usage.
            if (lineResult.IsExcluded)
            {
                return;
            }

            // When quantity or number was null there is no resource quantity, and no usage is
            // recorded.
            if (lineResult.ResourceQuantity.HasValue)
            {
                lineResult.ResourceUsage.AddQuantities(new[] {resourceUsage}, lineResult.ResourceQuantity.Value, addFactorOne: false);
            }
        }

        private void CalculateUsageBasedOnMatrixItem(IMatrixItemCalculationResult matrixItemResult,
            ICostEstimateLine line, ICostEstimateLineCalculationResult lineResult)
        {
            // As with resources, an excluded line records no matrix item or resource usage, though
            // it is still priced.
            if (lineResult.IsExcluded)
            {
                return;
            }

            if (lineResult.ResourceQuantity.HasValue)
            {
                // Records how much of the matrix item this line consumes before adding the item's
                // underlying resource usage.
                lineResult.MatrixItemUsage.AddQuantity(line.MatrixItemIdentifier, lineResult.ResourceQuantity.Value);

                // The matrix item's quantity is passed along with the line's resource quantity.
                // The item's resource usage is added only when that quantity is non-zero and the
                // usage exists.
                if (matrixItemResult.Quantity != 0 && matrixItemResult.ResourceUsage != null)
                {
                    lineResult.ResourceUsage.AddFactoredQuantities(
                        new[] { matrixItemResult.ResourceUsage }, 
                        lineResult.ResourceQuantity ?? 0 ,
                        matrixItemResult.Quantity, 
                        addFactorOne: false);
                }
            }
        }
    }
}
