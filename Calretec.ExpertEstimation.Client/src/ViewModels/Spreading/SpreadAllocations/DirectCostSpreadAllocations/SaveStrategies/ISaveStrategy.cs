/*
 * Defines one interchangeable way of saving direct cost spread allocation rows.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.SaveStrategies
{
    public interface ISaveStrategy
    {
        /// <summary>
        /// Receives the rows, their initial values keyed by Guid, and the cost schedule items
        /// allocated against, grouped by allocation type; it reports its outcome as a bool.
        /// </summary>
        bool Execute(
            IEnumerable<DirectCostScheduleSpreadAllocationsItemViewModel> items,
            IDictionary<Guid, decimal?> initialItemStates,
            Dictionary<ItemAllocationType, List<ICostScheduleItemDataModel>> itemsAllocatedAgainst);
    }
}
