/*
 * Adds a schedule item's share of its resource's usage to the item result, scaled by the item's
 * quantity. Null arguments throw, while an item with no resource, one left out of calculations, or
 * one whose resource is not among the calculated resources leaves the result unchanged.
 */
using System;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Calculators
{
    public class ScheduleItemResourceUsageCalculator : IScheduleItemResourceUsageCalculator
    {
        public void Calculate(IScheduleItemResourceCalculationContext parentContext, ICostScheduleItem item, ICostScheduleItemCalculationResult itemResult)
        {
            if (parentContext == null) throw new ArgumentNullException("parentContext");
            if (item == null) throw new ArgumentNullException("item");
            if (itemResult == null) throw new ArgumentNullException("itemResult");

            if (item.ResourceId.IsNullOrEmpty())
            {
                return;
            }

            if (!item.IsIncludedInCalculations(parentContext.CalculateUnfinishedItems))
            {
                return;
            }

            var resourceExists = parentContext.CalculatedResourcesById.TryGetValue(item.ResourceId.Value, out var resourceData);
            if (!resourceExists)
            {
                return;
            }

            // The estimated quantity wins over the quantity, and 0 is used when both are null;
            // with estimated 8 and quantity 10 the resource usage is factored by 8.
            var itemQuantity = item.EstimatedQuantity ?? item.Quantity ?? 0m;
            itemResult.ResourceUsage.AddFactoredQuantities(new []{ resourceData.ResourceUsage }, itemQuantity, decimal.One);
        }
    }
}
