/*
 * Bundles the state for computing effective sell rates on one cost schedule item: current rates
 * keyed by Guid, the item model and its spread result, a lookup of resources by ResourceType, and
 * a decimal spread value from unused resource types.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext : IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// A concrete Dictionary with no setter: its entries can change, but the reference cannot.
        /// </summary>
        Dictionary<System.Guid, decimal> CurrentResourceSellRates { get; }

        IUpdatableResource[] GetResourcesForType(ResourceType resourceType);

        ICostScheduleItemCalculationModel CostScheduleItemCalculationModel { get; }
        ICostScheduleItemSpreadResultCalculationModel SpreadResult { get; }

        decimal SpreadValueFromUnusedResourceTypes { get; }
    }
}
