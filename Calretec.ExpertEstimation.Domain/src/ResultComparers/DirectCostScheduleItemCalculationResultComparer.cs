/*
 * Decides whether two direct cost schedule item calculation results differ and hashes them, as a
 * ResultComparerBase specialisation. AreResultPropertiesDifferent checks flags, formula text, type
 * and state, the nullable quantity, rate and total figures, linked cost estimate values,
 * referenced lines and defines, resource and carbon usage, and matrix quantities, one property at
 * a time. GetHashCode folds roughly the same properties, plus Id, into one int with the
 * ShiftAndWrapHashCode extension.
 */
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.ResultComparers
{
    public class DirectCostScheduleItemCalculationResultComparer : ResultComparerBase<IDirectCostScheduleItemCalculationResult>
    {
        private readonly IResultComparer<ICostEstimateCalculationResult> _costEstimateCalculationResultComparer;

        public DirectCostScheduleItemCalculationResultComparer(IResultComparer<ICostEstimateCalculationResult> costEstimateCalculationResultComparer)
        {
            _costEstimateCalculationResultComparer = costEstimateCalculationResultComparer;
        }

        /// <summary>
        /// Returns true as soon as any single property differs, so the later checks never run.
        /// Returns false only after every check passes.
        /// </summary>
        protected override bool AreResultPropertiesDifferent(IDirectCostScheduleItemCalculationResult old, IDirectCostScheduleItemCalculationResult current)
        {
            if (old.IsHidden != current.IsHidden) { return true; }
            // Formula text is compared only when both results have a compiled formula. If either
            // formula is null, this check does not report a difference.
            if (old.CompiledFormula != null && current.CompiledFormula != null &&
                old.CompiledFormula.Text != current.CompiledFormula.Text) { return true; }
            if (old.ItemType != current.ItemType) { return true; }
            if (old.ItemState != current.ItemState) { return true; }
            if (old.IsSummation != current.IsSummation) { return true; }
            if (old.Quantity != current.Quantity) { return true; }
            if (old.EstimatedTotal != current.EstimatedTotal) { return true; }
            if (old.EstimatedRate != current.EstimatedRate) { return true; }
            if (old.AnticipatedRate != current.AnticipatedRate) { return true; }
            if (old.AnticipatedTotal != current.AnticipatedTotal) { return true; }
            if (old.EstimatedTotalExcludingResourcesWithSellRates != current.EstimatedTotalExcludingResourcesWithSellRates) { return true; }
            if (old.CostEstimateTotalExcludingResourcesWithSellRates != current.CostEstimateTotalExcludingResourcesWithSellRates) { return true; }
            if (old.CostEstimateEstimatedTotal != current.CostEstimateEstimatedTotal) { return true; }
            if (old.CostEstimateEstimatedRate != current.CostEstimateEstimatedRate) { return true; }
            if (!old.CostEstimateResourceUsage.Equals(current.CostEstimateResourceUsage)) { return true; }
            if (old.FormulaError != current.FormulaError) { return true; }
            if (old.IsEffectivelyExcluded != current.IsEffectivelyExcluded) { return true; }
            if (old.CostEstimateCalculationResultId != current.CostEstimateCalculationResultId) { return true; }
            // These collection properties are compared with the IsEqualTo extension. The usage
            // objects on the neighbouring lines go through Equals instead.
            if (!old.ReferencedLines.IsEqualTo(current.ReferencedLines)) { return true; }
            if (!old.ReferencedDefines.IsEqualTo(current.ReferencedDefines)) { return true; }
            if (!old.ResourceTypeTotals.IsEqualTo(current.ResourceTypeTotals)) { return true; }
            if (!old.ResourceTypeCostEstimateTotals.IsEqualTo(current.ResourceTypeCostEstimateTotals)) { return true; }
            if (!old.ResourceUsage.Equals(current.ResourceUsage)) { return true; }
            // Matrix quantities are checked only when both results carry a MatrixItemUsage. If
            // either is null, the whole block is skipped.
            if (old.MatrixItemUsage != null && current.MatrixItemUsage != null)
            {
                // When both quantity maps are empty there is nothing to compare, so the block is
                // skipped.
                if (old.MatrixItemUsage.Quantities.Count != 0 || current.MatrixItemUsage.Quantities.Count != 0)
                {
                    // Count and key-containment checks in both directions prove the two maps have
                    // identical key sets. Example: old {A:2, B:3} and current {A:2, C:3} have
                    // equal counts, but B is missing from current, so the check on the next line
                    // returns true.
                    if (old.MatrixItemUsage.Quantities.Count != current.MatrixItemUsage.Quantities.Count) { return true; }
                    if (!old.MatrixItemUsage.Quantities.All((i) => current.MatrixItemUsage.Quantities.ContainsKey(i.Key))) { return true; }
                    if (!current.MatrixItemUsage.Quantities.All((i) => old.MatrixItemUsage.Quantities.ContainsKey(i.Key))) { return true; }

                    // Indexing current by each old key cannot miss here, because the checks above
                    // have already shown the key sets match. Any key whose quantity value differs
                    // makes the results different.
                    if (old.MatrixItemUsage.Quantities.Any((i) => current.MatrixItemUsage.Quantities[i.Key] != i.Value)) { return true; }
                }
            }
            // The carbon factor usage collections come last and use the same IsEqualTo comparison
            // as the other collections.
            if (!old.CombinedCarbonFactorUsage.IsEqualTo(current.CombinedCarbonFactorUsage)) { return true; }
            if (!old.CarbonFactorUsage.IsEqualTo(current.CarbonFactorUsage)) { return true; }

            return false;
        }

        public override int GetHashCode(IDirectCostScheduleItemCalculationResult obj)
        {
            // The properties are combined left to right through ShiftAndWrapHashCode. Each null
            // nullable value, and a null formula or matrix usage, contributes 1 in place of its
            // own hash. Id is part of the hash, while the difference check above does not compare
            // it.
            return obj.IsHidden.GetHashCode()
                .ShiftAndWrapHashCode(obj.CompiledFormula?.Text?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.Id.GetHashCode())
                .ShiftAndWrapHashCode(obj.ItemType.GetHashCode())
                .ShiftAndWrapHashCode(obj.ItemState.GetHashCode())
                .ShiftAndWrapHashCode(obj.IsSummation.GetHashCode())
                .ShiftAndWrapHashCode(obj.Quantity?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.EstimatedTotal?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.EstimatedRate?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.AnticipatedRate?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.AnticipatedTotal?.GetHashCode() ?? 1)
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
