using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Spread;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.SpreadAllocationsCalculator
{
    /// <summary>
    /// Works out on the client what the allocating items (overhead or hidden direct items) would
    /// spread onto the direct cost lines, the way the server's spread shares them: by the lines'
    /// values (lines of no value share by quantity or evenly, as the project says) or by the
    /// percentages entered. Values allocated from any other item are read from the spread results.
    /// </summary>
    public class SpreadAllocationItemValueClientSideCalculator : ISpreadAllocationItemValueClientSideCalculator
    {
        public IEnumerable<SpreadAllocationClientSideCalculationResult> CalculateAllocatedValuesForItemsBasedOnItemValue(
            IEnumerable<DirectCostScheduleSpreadAllocationsItemViewModel> directCostItems,
            IEnumerable<ICostScheduleItemDataModel> itemsAllocatedAgainst,
            IEnumerable<IDirectCostScheduleItemSpreadResultModel> spreadResults,
            SpreadAllocationToZeroValueItems spreadAllocationToZeroValueItemType,
            bool includeItemEscalationValue)
        {
            var items = directCostItems.ToArray();
            var targets = items.Where(i => i.AllocatedTo).ToArray();

            // Each line's share of an allocating item's value: its value over the total value of
            // the lines allocated to. Lines of no value at all share by quantity or evenly.
            var weights = targets.ToDictionary(t => t.Id, t => GetValue(t.Model, includeItemEscalationValue));
            if (weights.Values.Sum() == 0m)
            {
                weights = targets.ToDictionary(t => t.Id,
                    t => spreadAllocationToZeroValueItemType == SpreadAllocationToZeroValueItems.DistributeByQuantity
                        ? t.Model.Quantity.GetValueOrDefault()
                        : 1m);
            }

            var totalWeight = weights.Values.Sum();
            return Calculate(items, itemsAllocatedAgainst, spreadResults, includeItemEscalationValue,
                (item, allocatingValue) => totalWeight == 0m || !weights.TryGetValue(item.Id, out var weight)
                    ? (decimal?)null
                    : allocatingValue * weight / totalWeight);
        }

        public IEnumerable<SpreadAllocationClientSideCalculationResult> CalculateAllocatedValuesForItemsBasedOnEnteredPercentage(
            IEnumerable<DirectCostScheduleSpreadAllocationsItemViewModel> directCostItems,
            IEnumerable<ICostScheduleItemDataModel> itemsAllocatedAgainst,
            IEnumerable<IDirectCostScheduleItemSpreadResultModel> spreadResults,
            bool includeItemEscalationValue)
        {
            return Calculate(directCostItems.ToArray(), itemsAllocatedAgainst, spreadResults, includeItemEscalationValue,
                (item, allocatingValue) => item.AllocatedTo && item.PercentageAllocated.HasValue
                    ? allocatingValue * item.PercentageAllocated.Value / 100m
                    : (decimal?)null);
        }

        /// <summary>
        /// One result per direct line: the value from each allocating item, their sum, the value
        /// allocated from every other item and the total of both.
        /// </summary>
        private static IEnumerable<SpreadAllocationClientSideCalculationResult> Calculate(
            DirectCostScheduleSpreadAllocationsItemViewModel[] directCostItems,
            IEnumerable<ICostScheduleItemDataModel> itemsAllocatedAgainst,
            IEnumerable<IDirectCostScheduleItemSpreadResultModel> spreadResults,
            bool includeItemEscalationValue,
            Func<DirectCostScheduleSpreadAllocationsItemViewModel, decimal, decimal?> share)
        {
            var allocatingItems = itemsAllocatedAgainst.ToArray();
            var allocatingIds = new HashSet<Guid>(allocatingItems.Select(i => i.Id));
            var spreadResultsById = spreadResults.ToDictionary(r => r.Id);

            foreach (var item in directCostItems)
            {
                var result = new SpreadAllocationClientSideCalculationResult { Id = item.Id };
                foreach (var allocatingItem in allocatingItems)
                {
                    var value = share(item, GetValue(allocatingItem, includeItemEscalationValue));
                    if (value.HasValue)
                    {
                        result.AllocatedValuesByAllocatedItemId[allocatingItem.Id] = value;
                    }
                }

                result.AllocatedValue = result.AllocatedValuesByAllocatedItemId.Count == 0
                    ? (decimal?)null
                    : result.AllocatedValuesByAllocatedItemId.Values.Sum();
                result.OtherAllocatedValue = spreadResultsById.TryGetValue(item.Id, out var spreadResult)
                    ? GetOtherAllocatedValue(spreadResult, allocatingIds)
                    : null;
                result.TotalAllocatedValue = result.AllocatedValue.HasValue || result.OtherAllocatedValue.HasValue
                    ? result.AllocatedValue.GetValueOrDefault() + result.OtherAllocatedValue.GetValueOrDefault()
                    : (decimal?)null;

                yield return result;
            }
        }

        /// <summary>
        /// What the spread results hold as allocated to the line from items other than the
        /// allocating ones; null when nothing.
        /// </summary>
        private static decimal? GetOtherAllocatedValue(IDirectCostScheduleItemSpreadResultModel spreadResult, HashSet<Guid> allocatingIds)
        {
            var values = spreadResult.SpreadAllocationValueByOverheadItemId
                .Concat(spreadResult.SpreadAllocationValueByHiddenItemId)
                .Where(kvp => !allocatingIds.Contains(kvp.Key))
                .SelectMany(kvp => kvp.Value.Values)
                .Where(v => v.HasValue)
                .ToArray();

            return values.Length == 0 ? (decimal?)null : values.Sum(v => v.Value);
        }

        /// <summary>
        /// An item's estimated total, with its escalation when asked for.
        /// </summary>
        private static decimal GetValue(ICostScheduleItemDataModel item, bool includeItemEscalationValue)
        {
            var value = item.EstimatedTotal.GetValueOrDefault();
            if (includeItemEscalationValue && item.ResourceTypeEscalationTotals != null)
            {
                value += item.ResourceTypeEscalationTotals.Values.Sum(v => v.GetValueOrDefault());
            }

            return value;
        }
    }
}
