/*
 * Decides whether two overhead cost schedule item calculation results differ, and hashes them for
 * the shared result-comparer base. AreResultPropertiesDifferent walks the properties in a fixed
 * order and returns true at the first one that differs. It uses != for scalars, Equals for the
 * resource usage objects and the IsEqualTo extension for the collection members, and checks matrix
 * quantities by hand through their keys and values. GetHashCode folds the same properties, plus
 * Id, through ShiftAndWrapHashCode.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.ResultComparers
{
    public class OverheadCostScheduleItemCalculationResultComparer: ResultComparerBase<IOverheadCostScheduleItemCalculationResult>
    {
        private readonly IResultComparer<ICostEstimateCalculationResult> _costEstimateCalculationResultComparer;

        public OverheadCostScheduleItemCalculationResultComparer(IResultComparer<ICostEstimateCalculationResult> costEstimateCalculationResultComparer)
        {
            _costEstimateCalculationResultComparer = costEstimateCalculationResultComparer;
        }

        /// <summary>
        /// Later properties are not read once one differs, and false means every check passed.
        /// </summary>
        protected override bool AreResultPropertiesDifferent(IOverheadCostScheduleItemCalculationResult old, IOverheadCostScheduleItemCalculationResult current)
        {

            // Formula text is compared only when both sides have a compiled formula, so a null on
            // either side reports no difference here. The string != operator makes the match
            // ordinal and case-sensitive.
            if (old.CompiledFormula != null && current.CompiledFormula != null && old.CompiledFormula.Text != current.CompiledFormula.Text)
                return true;

            if (old.ItemType != current.ItemType)
                return true;

            if (old.ItemState != current.ItemState)
                return true;

            if (old.IsSummation != current.IsSummation)
                return true;

            // These figures are read with ?. in the hash, so they may be null; two nulls compare
            // equal, while a null against a value counts as a difference.
            if (old.Quantity != current.Quantity)
                return true;

            if (old.EstimatedTotal != current.EstimatedTotal)
                return true;

            if (old.EstimatedRate != current.EstimatedRate)
                return true;

            if (old.EstimatedTotalExcludingResourcesWithSellRates != current.EstimatedTotalExcludingResourcesWithSellRates)
                return true;

            if (old.CostEstimateTotalExcludingResourcesWithSellRates != current.CostEstimateTotalExcludingResourcesWithSellRates)
                return true;

            if (old.CostEstimateEstimatedTotal != current.CostEstimateEstimatedTotal)
                return true;

            if (old.CostEstimateEstimatedRate != current.CostEstimateEstimatedRate)
                return true;

            // Equals is called on the old value, so a null CostEstimateResourceUsage or
            // ResourceUsage on the old side throws instead of yielding a result.
            if (!old.CostEstimateResourceUsage.Equals(current.CostEstimateResourceUsage))
                return true;

            if (old.FormulaError != current.FormulaError)
                return true;

            if (old.IsEffectivelyExcluded != current.IsEffectivelyExcluded)
                return true;

            if (old.CostEstimateCalculationResultId != current.CostEstimateCalculationResultId)
                return true;

            if (!old.ReferencedLines.IsEqualTo(current.ReferencedLines))
                return true;

            if (!old.ReferencedDefines.IsEqualTo(current.ReferencedDefines))
                return true;

            if (!old.ResourceTypeTotals.IsEqualTo(current.ResourceTypeTotals))
                return true;

            if (!old.ResourceTypeCostEstimateTotals.IsEqualTo(current.ResourceTypeCostEstimateTotals))
                return true;

            if (!old.ResourceUsage.Equals(current.ResourceUsage))
                return true;

            // Matrix quantities are checked only when both sides have MatrixItemUsage, so a null
            // on either side reports no difference for this property.
            if (old.MatrixItemUsage != null && current.MatrixItemUsage != null)
            {
                // Two empty quantity maps count as equal without further work. Otherwise the
                // count, then the keys in both directions, then the values are checked.
                if (old.MatrixItemUsage.Quantities.Count != 0 || current.MatrixItemUsage.Quantities.Count != 0)
                {
                    if (old.MatrixItemUsage.Quantities.Count != current.MatrixItemUsage.Quantities.Count)
                        return true;

                    // Keys are checked both ways before any value is read, so the indexer on
                    // current below only meets keys it contains. Example: old {A:2, B:3} and
                    // current {A:2, C:3} pass the count check but fail here, because B is missing
                    // from current.
                    if (!old.MatrixItemUsage.Quantities.All(i => current.MatrixItemUsage.Quantities.ContainsKey(i.Key)))
                        return true;

                    if (!current.MatrixItemUsage.Quantities.All(i => old.MatrixItemUsage.Quantities.ContainsKey(i.Key)))
                        return true;

                    // Once the key sets match, any key whose quantity differs, such as A:2 against
                    // A:5, marks the results as different.
                    if (old.MatrixItemUsage.Quantities.Any(i => current.MatrixItemUsage.Quantities[i.Key] != i.Value))
                        return true;
                }
            }

            // Carbon factor usages are compared last. Reaching the final return means no check
            // found a difference.
            if (!old.CombinedCarbonFactorUsage.IsEqualTo(current.CombinedCarbonFactorUsage))
                return true;
          
            if (!old.CarbonFactorUsage.IsEqualTo(current.CarbonFactorUsage))
                return true;

            return false;
        }

        /// <summary>
        /// Hashes every compared property plus Id, folding each in with ShiftAndWrapHashCode.
        /// The usage and collection members other than MatrixItemUsage are dereferenced directly, so a
        /// null there throws; nullable figures, a missing formula and missing matrix usage hash to 1.
        /// </summary>
        public override int GetHashCode(IOverheadCostScheduleItemCalculationResult obj)
        {
            // This hashes the CompiledFormula Text, matching the comparison above.
            return (obj.CompiledFormula?.Text?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.Id.GetHashCode())
                .ShiftAndWrapHashCode(obj.ItemType.GetHashCode())
                .ShiftAndWrapHashCode(obj.ItemState.GetHashCode())
                .ShiftAndWrapHashCode(obj.IsSummation.GetHashCode())
                .ShiftAndWrapHashCode(obj.Quantity?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.EstimatedTotal?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.EstimatedRate?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.EstimatedTotalExcludingResourcesWithSellRates?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.CostEstimateEstimatedTotal?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.CostEstimateTotalExcludingResourcesWithSellRates?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.CostEstimateEstimatedRate?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.CostEstimateResourceUsage.GetHashCode())
                .ShiftAndWrapHashCode(obj.FormulaError.GetHashCode())
                .ShiftAndWrapHashCode(obj.IsEffectivelyExcluded.GetHashCode())
                .ShiftAndWrapHashCode(obj.CostEstimateCalculationResultId.GetHashCode())
                .ShiftAndWrapHashCode(obj.ReferencedLines.GetHashCode())
                .ShiftAndWrapHashCode(obj.ReferencedDefines.GetHashCode())
                .ShiftAndWrapHashCode(obj.ResourceTypeTotals.GetHashCode())
                .ShiftAndWrapHashCode(obj.ResourceTypeCostEstimateTotals.GetHashCode())
                .ShiftAndWrapHashCode(obj.ResourceUsage.GetHashCode())
                .ShiftAndWrapHashCode(obj.MatrixItemUsage?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.CombinedCarbonFactorUsage.GetHashCode())
                .ShiftAndWrapHashCode(obj.CarbonFactorUsage.GetHashCode());
        }
    }
}
