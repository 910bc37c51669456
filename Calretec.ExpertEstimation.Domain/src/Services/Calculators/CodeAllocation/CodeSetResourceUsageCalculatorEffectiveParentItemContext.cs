/*
 * Captures one effective parent cost schedule item together with its calculation result and spread
 * result, and from them derives the resource usage that is left for the parent's child items. That
 * usage is the parent's resource usage minus its cost-estimate usage, computed once when the
 * object is built.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CodeSetResourceUsageCalculatorEffectiveParentItemContext
    {
        public CodeSetResourceUsageCalculatorEffectiveParentItemContext(ICostScheduleItem effectiveParentItem, 
                                                                        ICostScheduleItemCalculationResult effectiveParentItemCalculationResult,
                                                                        IDirectCostScheduleItemSpreadResult effectiveParentItemSpreadResult)
        {
            // EffectiveParentItemCalculationResult must not be null, because the constructor reads
            // its members right after this assignment.
            EffectiveParentItem = effectiveParentItem;
            EffectiveParentItemCalculationResult = effectiveParentItemCalculationResult;
            EffectiveParentItemSpreadResult = effectiveParentItemSpreadResult;

            // accumulate child item's resources usage relative to that of the effective parent item
            ChildItemResourceUsage = EffectiveParentItemCalculationResult.ResourceUsage == null
                ? new ResourceUsage()
                : new ResourceUsage(new[] {EffectiveParentItemCalculationResult.ResourceUsage}, 1);

            // deduct the cost estimate should it exist
            if (EffectiveParentItemCalculationResult.CostEstimateResourceUsage != null)
                ChildItemResourceUsage.AddQuantities(
                    new[] {EffectiveParentItemCalculationResult.CostEstimateResourceUsage}, -1);
        }

        public ICostScheduleItem EffectiveParentItem { get; set; }
        public ICostScheduleItemCalculationResult EffectiveParentItemCalculationResult { get; set; }
        public IDirectCostScheduleItemSpreadResult EffectiveParentItemSpreadResult { get; set; }
        /// <summary>
        /// Only computed in the constructor; assigning a different calculation result to the
        /// property above later does not recompute this value.
        /// </summary>
        public ResourceUsage ChildItemResourceUsage { get; set; }
    }
}
