/*
 * Holds per-item state for a spread item calculation. The result and item are read-only. The
 * per-ResourceType totals including allocations, the specific hidden and overhead allocations
 * keyed by Guid, and the output result are settable, so any holder of the context can replace
 * them.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    public interface ISpreadItemCalculatorContext
    {
        IItemSpreadResult SpreadResult { get; }
        IDirectScheduleItemForSpreadCalculations SpreadItem { get; }
        IDictionary<ResourceType, decimal?> TotalsIncludingAllocations { get; set; }
        IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificHiddenAllocation { get; set; }
        IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificOverheadAllocation { get; set; }
        DirectCostScheduleItemSpreadResult CalculationOutputResult { get; set; }
    }
}
