/*
 * Selects the cost schedule items that may go into a Coins export. An item passes when it is not
 * excluded from the project and is either a contributing item or in provisional mode. IsMatch
 * combines the small predicates, and Filter applies IsMatch to every item.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.CoinsExport.Filters
{
    public static class ValidCoinsExportCostScheduleItemsFilter
    {
        public static IEnumerable<TCostScheduleItemType> Filter<TCostScheduleItemType>(IEnumerable<TCostScheduleItemType> costScheduleItems) where TCostScheduleItemType : ICostScheduleItem
        {
            // ToArray runs the filter once, so the caller gets a fixed snapshot. For example, an
            // excluded provisional item is dropped, while a contributing item that is not excluded
            // is kept.
            return costScheduleItems
                .Where(IsMatch)
                .ToArray();
        }

        private static bool IsMatch<TCostScheduleItemType>(TCostScheduleItemType costScheduleItem) where TCostScheduleItemType : ICostScheduleItem
        {
            return IsNotExcluded(costScheduleItem)
                && (IsContributingItem(costScheduleItem) || IsProvisionalItem(costScheduleItem));
        }

        private static bool IsContributingItem<TCostScheduleItemType>(TCostScheduleItemType costScheduleItem) where TCostScheduleItemType : ICostScheduleItem
        {
            return costScheduleItem.IsContributingItem;
        }

        private static bool IsProvisionalItem<TCostScheduleItemType>(TCostScheduleItemType costScheduleItem) where TCostScheduleItemType : ICostScheduleItem
        {
            return costScheduleItem.Mode == CostScheduleItemMode.Provisional;
        }

        private static bool IsNotExcluded<TCostScheduleItemType>(TCostScheduleItemType costScheduleItem) where TCostScheduleItemType : ICostScheduleItem
        {
            return !costScheduleItem.ExcludedFromProject;
        }
    }
}
