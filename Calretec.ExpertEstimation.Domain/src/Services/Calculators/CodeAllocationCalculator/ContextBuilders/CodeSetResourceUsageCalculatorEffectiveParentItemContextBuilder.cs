/*
 * Builds a context for an effective parent cost schedule item that holds its calculation model,
 * its spread result and the resource usage left over for child items. The builder is stateless and
 * creates a new context on each call, and the leftover usage is computed once, in the context's
 * constructor.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetResourceUsageCalculatorEffectiveParentItemContextBuilder
        : ICodeSetResourceUsageCalculatorEffectiveParentItemContextBuilder
    {
        public ICodeSetResourceUsageCalculatorEffectiveParentItemContext Build(
            ICostScheduleItemCalculationModel effectiveParentItemCalculationModel,
            ICostScheduleItemSpreadResultCalculationModel effectiveParentItemSpreadResult)
        {
            return new CodeSetResourceUsageCalculatorEffectiveParentItemItemContext(effectiveParentItemCalculationModel, effectiveParentItemSpreadResult);
        }

        private class CodeSetResourceUsageCalculatorEffectiveParentItemItemContext : ICodeSetResourceUsageCalculatorEffectiveParentItemContext
        {
            public CodeSetResourceUsageCalculatorEffectiveParentItemItemContext(
                ICostScheduleItemCalculationModel effectiveParentItemCalculationModel,
                ICostScheduleItemSpreadResultCalculationModel effectiveParentItemSpreadResult)
            {
                EffectiveParentItemCalculationModel = effectiveParentItemCalculationModel;
                EffectiveParentItemSpreadResult = effectiveParentItemSpreadResult;
                // The leftover starts as a newly created ResourceUsage seeded from the parent's
                // own usage, or empty when that usage is null, so the adjustment below is applied
                // to this new instance rather than to the model's property.
                ChildItemResourceUsage = EffectiveParentItemCalculationModel.ResourceUsage == null
                    ? new ResourceUsage()
                    : new ResourceUsage(new[] { EffectiveParentItemCalculationModel.ResourceUsage });
                // The adjustment is skipped when the item has no cost estimate usage, and the
                // leftover then equals the parent's usage.
                if (EffectiveParentItemCalculationModel.CostEstimateResourceUsage != null)
                {
                    // The -1 argument makes this a subtraction: the child figure is the parent's
                    // usage minus what its cost estimate consumes. For example, 10 hours of usage
                    // with 4 hours from the estimate leaves 6.
                    ChildItemResourceUsage.AddQuantities(new[] { EffectiveParentItemCalculationModel.CostEstimateResourceUsage }, -1);
                }
            }

            public ICostScheduleItemCalculationModel EffectiveParentItemCalculationModel { get; set; }

            public ICostScheduleItemSpreadResultCalculationModel EffectiveParentItemSpreadResult { get; set; }

            public ResourceUsage ChildItemResourceUsage { get; set; }
        }
    }
}
