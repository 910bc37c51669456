/*
 * Contract for calculating on the client the values that direct cost items allocate against other
 * cost schedule items. Both methods take the direct cost item view models, the items allocated
 * against, the spread results and an escalation flag, and return a sequence of calculation
 * results; they differ in how each item's share is set.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Spread;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.SpreadAllocationsCalculator
{
    public interface ISpreadAllocationItemValueClientSideCalculator
    {
        /// <summary>
        /// Shares follow item value; the extra argument chooses how items with zero value take part
        /// in the allocation.
        /// </summary>
        IEnumerable<SpreadAllocationClientSideCalculationResult> CalculateAllocatedValuesForItemsBasedOnItemValue(
            IEnumerable<DirectCostScheduleSpreadAllocationsItemViewModel> directCostItems,
            IEnumerable<ICostScheduleItemDataModel> itemsAllocatedAgainst,
            IEnumerable<IDirectCostScheduleItemSpreadResultModel> spreadResults,
            SpreadAllocationToZeroValueItems spreadAllocationToZeroValueItemType,
            bool includeItemEscalationValue);


        /// <summary>
        /// Shares follow the percentages entered on the items rather than their values.
        /// </summary>
        IEnumerable<SpreadAllocationClientSideCalculationResult> CalculateAllocatedValuesForItemsBasedOnEnteredPercentage(
            IEnumerable<DirectCostScheduleSpreadAllocationsItemViewModel> directCostItems,
            IEnumerable<ICostScheduleItemDataModel> itemsAllocatedAgainst,
            IEnumerable<IDirectCostScheduleItemSpreadResultModel> spreadResults,
            bool includeItemEscalationValue);
    }
}
