/*
 * Prices the resource quantities of a ResourceUsage in three ways: at the calculated rate per
 * resource, at the sell rate of the matching base resource, and as the difference between the two.
 * The quantities come from the inherited GetQuantitiesForResourcesWithSellRates, filtered by the
 * chosen sell-rate mode. The calculated rates come from the resource results passed to the base
 * constructor. Sell rates are looked up by resource Id in the base-resource dictionary built at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Helpers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class ResourceUsageCalculatorWithSellRates : ResourceUsageCalculator, IResourceUsageCalculatorWithSellRates
    {
        /// <summary>
        /// Base resources keyed by Id, used only to read each resource's SellRate.
        /// </summary>
        private readonly Dictionary<Guid, IBaseResource> _baseResourcesById;
        public ResourceUsageCalculatorWithSellRates(IEnumerable<IBaseResource> baseResource, IEnumerable<IBaseResourceCalculationResult> resourceResults)
            : base(resourceResults)
        {
            // ToDictionary throws if two base resources share an Id.
            _baseResourcesById = baseResource.ToDictionary(k => k.Id);
        }

        public decimal DirectTotalFromResourcesWithSellRates(ResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            return (from r in GetQuantitiesForResourcesWithSellRates(resourceUsage, resourceSellRateMode)
                    let rate = CalculatedRateForResourceId(r.Key.Id)
                    select rate * r.Value).Sum() ?? 0;
        }

        /// <summary>
        /// A resource Id missing from the base resources makes the dictionary lookup throw, and a
        /// null SellRate prices that resource at zero.
        /// </summary>
        public decimal SellTotalFromResourcesWithSellRates(ResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            return (from r in GetQuantitiesForResourcesWithSellRates(resourceUsage, resourceSellRateMode)
                let rate = _baseResourcesById[r.Key.Id].SellRate ?? decimal.Zero
                select rate * r.Value).Sum() ?? decimal.Zero;
        }

        /// <summary>
        /// Both totals are recomputed here, so the quantities are gathered twice; for example, sell
        /// 50 and direct 40 give a margin of 10.
        /// </summary>
        public decimal MarginTotalFromResourcesWithSellRates(ResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            return SellTotalFromResourcesWithSellRates(resourceUsage, resourceSellRateMode) - DirectTotalFromResourcesWithSellRates(resourceUsage, resourceSellRateMode);
        }

        public decimal OverheadTotalFromResourcesWithSellRates(ResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode)
        {
            return (from r in GetQuantitiesForResourcesWithSellRates(resourceUsage, resourceSellRateMode)
                    let rate = CalculatedRateForResourceId(r.Key.Id)
                    select rate * r.Value).Sum() ?? 0;
        }
    }
}
