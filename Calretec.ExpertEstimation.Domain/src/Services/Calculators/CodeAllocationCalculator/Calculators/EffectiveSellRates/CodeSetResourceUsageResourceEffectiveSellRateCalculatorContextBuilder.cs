/*
 * Builds the context for one cost schedule item's effective sell rates. Each resource the item
 * uses is given a starting rate equal to its calculated rate. Every resource in the code set
 * context is grouped by resource type. The injected calculator supplies the spread total that
 * falls on resource types with no cost on this item. Build reads its inputs and creates a new
 * context on each call, and the builder keeps no state apart from the injected calculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public class CodeSetResourceUsageResourceEffectiveSellRateCalculatorContextBuilder : ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    { 
        private readonly IUnusedResourceTypeSpreadTotalCalculator _unusedResourceTypeSpreadTotalCalculator; 

        public CodeSetResourceUsageResourceEffectiveSellRateCalculatorContextBuilder(IUnusedResourceTypeSpreadTotalCalculator unusedResourceTypeSpreadTotalCalculator)
        {
            _unusedResourceTypeSpreadTotalCalculator = unusedResourceTypeSpreadTotalCalculator;
        }

        public ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context, ICostScheduleItemCalculationModel costScheduleItemCalculationModel, ICostScheduleItemSpreadResultCalculationModel spreadResult)
        {
            // Only results whose Id is a key in the item's ResourceQuantities get a starting rate,
            // so resources in the code set that this item does not use have no entry here.
            Dictionary<Guid, decimal> initialResourceSellRates = GenerateInitialResourceSellRates(context, costScheduleItemCalculationModel);
             
            // The grouping covers all resources in the code set context, including ones this item
            // does not use, because it is built from ResourcesById rather than from the item's
            // quantities.
            Dictionary<ResourceType, IUpdatableResource[]> resourcesByResourceType = GenerateResourcesByResourceType(context); 

            // The total is computed once per item and stored in the context, so each resource
            // type's later calculation can take a share of it without summing it again.
            decimal spreadValueFromUnusedResourceTypes = _unusedResourceTypeSpreadTotalCalculator.Calculate(costScheduleItemCalculationModel, spreadResult); 
            
            return new CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext(initialResourceSellRates, resourcesByResourceType, costScheduleItemCalculationModel, spreadResult, spreadValueFromUnusedResourceTypes);
        }

        /// <summary>
        /// ToLookup groups the resources by type and each group becomes an array. A type with no
        /// resources gets no key at all, rather than an empty array.
        /// </summary>
        private static Dictionary<ResourceType, IUpdatableResource[]> GenerateResourcesByResourceType(ICodeSetResourceUsageCalculatorContext context)
        {
            return context.ResourcesById
                          .Values
                          .ToLookup(i => i.ResourceType)
                          .ToDictionaryWithCapacity(i => i.Key, i => i.ToArray());
        }

        /// <summary>
        /// The starting sell rate is the result's CalculatedRate, the cost rate, so margin and
        /// markup must be added to it later to reach a sell rate.
        /// </summary>
        private static Dictionary<Guid, decimal> GenerateInitialResourceSellRates(ICodeSetResourceUsageCalculatorContext context, ICostScheduleItemCalculationModel costScheduleItemCalculationModel)
        {
            return context.ResourceResultsById.Values
                   .Where(r => costScheduleItemCalculationModel.ResourceUsage.ResourceQuantities.ContainsKey(r.Id))
                   .ToDictionaryWithCapacity(r => r.Id, r => r.CalculatedRate);
        }
    }
}
