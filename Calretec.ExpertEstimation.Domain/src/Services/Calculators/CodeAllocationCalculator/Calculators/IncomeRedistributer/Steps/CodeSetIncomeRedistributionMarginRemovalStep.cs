/*
 * Takes part of each cost item's allocated margin back out of the item, per resource type, and
 * collects it in the context. For each item with margin, the amount per type is the item's margin
 * times the ratio of the context's remaining overhead margin to the total allocated margin for
 * that type. That amount is subtracted from the item's margin spread total, allocated margin and
 * sell total. It is then added to the context's RemovedMargin, so the removed sum is kept rather
 * than lost.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using static Calretec.ExpertEstimation.Constants.CommonConstants;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer.Steps
{
    public class CodeSetIncomeRedistributionMarginRemovalStep : ICodeSetIncomeRedistributerStep, IAmACodeAllocationCalculatorDependency
    {
        public void Execute(ICodeSetResourceUsageCalculatorContext context,
            IIncomeRedistributionCalculatorContext redistributionContext)
        {
            foreach (var dciSpreadResult in context.DirectCostSpreadResultsById)
            {
                // Items whose margin is null or sums to zero have nothing to take, so they are
                // skipped.
                if (dciSpreadResult.Value.AllocatedMargin
                    .SumValuesOrDefault()
                    .IsNullOrZero())
                {
                    continue;
                }

                // Every non-group type starts at zero, so the loop below writes to all of them,
                // zeros included. The += in the transfer helper also needs the type to be present
                // here.
                var marginValueToTransfer = new Dictionary<ResourceType, decimal>(
                    NonGroupResourceTypes.ToDictionaryWithCapacity(i => i, _ => decimal.Zero));

                dciSpreadResult.Value.AllocatedMargin.Keys.ForEach(resourceType =>
                    {
                        GenerateMarginValueToTransferByResourceType(redistributionContext, resourceType, dciSpreadResult,
                            marginValueToTransfer);
                    }
                );

                foreach (var valuePair in marginValueToTransfer)
                {
                    UpdateMarginSpreadTotalValueForResourceType(dciSpreadResult, valuePair);
                    UpdateAllocatedMarginForResourceType(dciSpreadResult, valuePair);
                    UpdateSellRate(dciSpreadResult, valuePair);

                    // RemovedMargin must already hold every non-group type, because += on the
                    // indexer needs an existing key.
                    redistributionContext.RemovedMargin[valuePair.Key] += valuePair.Value;
                }
            }
        }

        private static void GenerateMarginValueToTransferByResourceType(IIncomeRedistributionCalculatorContext redistributionContext,
            ResourceType resourceType, KeyValuePair<System.Guid,
                Models.CalculationModels.ICostScheduleItemSpreadResultCalculationModel> dciSpreadResult,
            IDictionary<ResourceType, decimal> marginValueToTransfer)
        {
            // If either ratio term is missing or zero, the type gets no transfer; the zero check
            // on the total also keeps the division below from dividing by zero.
            if (!redistributionContext.RemainingOverheadMarginAppliedToItems.TryGetValue(resourceType, out var overheadMarginValue) ||
                overheadMarginValue == decimal.Zero)
            {
                return;
            }

            if (!redistributionContext.AllocatedMargins.TryGetValue(resourceType, out var totalMarginValue) ||
                totalMarginValue == decimal.Zero)
            {
                return;
            }

            var valueToTransferForResourceType =
                CalculateValueToTransferForResourceType(overheadMarginValue, totalMarginValue, dciSpreadResult, resourceType);

            marginValueToTransfer[resourceType] += valueToTransferForResourceType;
        }

        private static decimal CalculateValueToTransferForResourceType(decimal overheadMarginValue, decimal totalMarginValue, 
            KeyValuePair<System.Guid, Models.CalculationModels.ICostScheduleItemSpreadResultCalculationModel> dciSpreadResult, ResourceType k)
        {
            // For example, with remaining overhead 40, total allocated 200 and item margin 50, 40
            // / 200 * 50 = 10 is moved off the item; a null item margin gives 0.
            return (overheadMarginValue / totalMarginValue) *
                         dciSpreadResult.Value.AllocatedMargin[k].GetValueOrDefault();
        }

        private static void UpdateSellRate(KeyValuePair<System.Guid, Models.CalculationModels.ICostScheduleItemSpreadResultCalculationModel> dciSpreadResult,
            KeyValuePair<ResourceType, decimal> value)
        {
            dciSpreadResult.Value.SellTotal -= value.Value;
        }

        private static void UpdateAllocatedMarginForResourceType(KeyValuePair<System.Guid, Models.CalculationModels.ICostScheduleItemSpreadResultCalculationModel> dciSpreadResult,
            KeyValuePair<ResourceType, decimal> value)
        {
            // A missing key here can only receive zero, since non-zero transfers come only from
            // types already in AllocatedMargin.
            if (dciSpreadResult.Value.AllocatedMargin.ContainsKey(value.Key))
            {
                dciSpreadResult.Value.AllocatedMargin[value.Key] -= value.Value;
            }
            else
            {
                dciSpreadResult.Value.AllocatedMargin[value.Key] = value.Value;
            }
        }

        private static void UpdateMarginSpreadTotalValueForResourceType(KeyValuePair<System.Guid, Models.CalculationModels.ICostScheduleItemSpreadResultCalculationModel> dciSpreadResult,
            KeyValuePair<ResourceType, decimal> value)
        {
            if (dciSpreadResult.Value.MarginSpreadTotalValue.ContainsKey(value.Key))
            {
                dciSpreadResult.Value.MarginSpreadTotalValue[value.Key] -= value.Value;
            }
            else
            {
                // When the type is missing, the value is stored as a negative amount so it is
                // taken off.
                dciSpreadResult.Value.MarginSpreadTotalValue[value.Key] = -value.Value;
            }
        }

        /// <summary>
        /// Identifies this step as the margin cost removal step among the redistributer steps.
        /// </summary>
        public CodeSetIncomeRedistributerStep Step => CodeSetIncomeRedistributerStep.MarginCostRemoval;
    }
}
