/*
 * Holds the working state for working out sell rates for one cost schedule item and its spread
 * result. The calculator's context builder creates it, and it is handed to the sell rate generator
 * and then the non-markup margin applicator for each non-group resource type. The calculator then
 * returns CurrentResourceSellRates as its result. Apart from that dictionary, which is shared and
 * written into, every value is set once in the constructor and exposed read-only.
 */
using System;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public class CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext : ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext, IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// Resources grouped by resource type; it is read only through GetResourcesForType.
        /// </summary>
        private readonly Dictionary<ResourceType, IUpdatableResource[]> _resourcesByResourceType;

        public CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext(Dictionary<Guid, decimal> currentResourceSellRates,
                                                                              Dictionary<ResourceType, IUpdatableResource[]>
                                                                                  resourcesByResourceType,
                                                                              ICostScheduleItemCalculationModel
                                                                                  costScheduleItemCalculationModel,
                                                                              ICostScheduleItemSpreadResultCalculationModel
                                                                                  spreadResult,
                                                                              decimal spreadValueFromUnUsedResourceTypes)
        {
            // The dictionary is stored as given, not copied, so rates that the generator and
            // applicator write into it become the calculator's result.
            this.CurrentResourceSellRates = currentResourceSellRates;
            this.CostScheduleItemCalculationModel = costScheduleItemCalculationModel;
            this.SpreadResult = spreadResult;
            this.SpreadValueFromUnusedResourceTypes = spreadValueFromUnUsedResourceTypes;

            this._resourcesByResourceType = resourcesByResourceType;
        }

        public Dictionary<Guid, decimal> CurrentResourceSellRates { get; }

        /// <summary>
        /// Gives an empty array rather than null for a type with no entry, so callers can loop over
        /// the result without checking it.
        /// </summary>
        public IUpdatableResource[] GetResourcesForType(ResourceType resourceType)
        {
            if (this._resourcesByResourceType.TryGetValue(resourceType,
                                                          out var resources) == false)
            {
                return Array.Empty<IUpdatableResource>();
            }

            return resources;
        }

        public ICostScheduleItemCalculationModel CostScheduleItemCalculationModel { get; }
        public ICostScheduleItemSpreadResultCalculationModel SpreadResult { get; }

        public decimal SpreadValueFromUnusedResourceTypes { get; }
    }
}
