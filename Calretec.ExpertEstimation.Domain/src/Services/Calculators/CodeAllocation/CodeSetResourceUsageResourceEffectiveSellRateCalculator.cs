using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CodeSetResourceUsageResourceEffectiveSellRateCalculator : ICodeSetResourceUsageResourceEffectiveSellRateCalculator
    {

	    #region Public Methods
	    /// <summary>
	    /// Works out one effective sell rate per resource used by the cost schedule item, keyed by
	    /// resource id. Margin is spread first, then the remaining markups are added on top as a
	    /// per-unit portion of cost.
	    /// </summary>
	    public IDictionary<Guid, decimal> CalculateResourceEffectiveSellRatesForItem(CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext context, ICostScheduleItemCalculationResult costScheduleItemResult, IDirectCostScheduleItemSpreadResult spreadResult)
        {
            var results = new Dictionary<Guid, decimal>();

            // Spreads assigned to resource types this item does not use still have to be
            // recovered, so their total is worked out once and shared across the used types below.
            var unusedResourceSpreadTotal = CalculateSpreadTotalFromUnusedResourceTypes(costScheduleItemResult, spreadResult);

            foreach (var resourceType in ResourceTypeExtensions.NonGroupResourceTypes())
            {
                var marginTotal = spreadResult.MarginSpread.TotalValuePerResourceType.GetValueOrDefault(resourceType);

                GetResourceSellRatesForResourceType(context, costScheduleItemResult, marginTotal, resourceType, results);

	            // The unused-type total is shared in proportion to each type's share of the
	            // estimated total. Example: a type total of 400 out of 1000, with 50 unused, adds
	            // 20 to this type. A zero estimated total adds nothing, which avoids a division by
	            // zero.
	            var unusedResourceMarginAdjustment = (costScheduleItemResult.EstimatedTotal != 0)
					? (costScheduleItemResult.ResourceTypeTotals.GetValueOrDefault(resourceType) / costScheduleItemResult.EstimatedTotal).GetValueOrDefault() * unusedResourceSpreadTotal
					: 0;

	            var markupTotal =
					// Spreads also come down...
					spreadResult.HiddenItemSpread.TotalValuePerResourceType.GetValueOrDefault(resourceType)
					+ spreadResult.OverheadSpread.TotalValuePerResourceType.GetValueOrDefault(resourceType)
					+ spreadResult.PreMarginAdjustmentSpread.TotalValuePerResourceType.GetValueOrDefault(resourceType)
					+ spreadResult.PostMarginAdjustmentSpread.TotalValuePerResourceType.GetValueOrDefault(resourceType)
					+ spreadResult.RiskAndOpportunitySpread.TotalValuePerResourceType.GetValueOrDefault(resourceType)
					+ unusedResourceMarginAdjustment;

                // This runs after the sell rates for the type are in results, because it only
                // marks up entries that are already present.
                ApplyNonMarginMarkupToResourceSellRates(context, costScheduleItemResult, resourceType, markupTotal, results);
            }

            return results;
        }
        #endregion

        #region Private Methods
        private static decimal CalculateSpreadTotalFromUnusedResourceTypes(ICostScheduleItemCalculationResult costScheduleItemResult, IDirectCostScheduleItemSpreadResult spreadResult)
        {
	        // This calculates the total value of spreads that come down from unused resource types.
			// They are distributed according to usage (as a portion of the whole).
	        // The same amount of value should be "received" via the resource sell rates.

	        var unusedResourceTypes = ResourceTypeExtensions.NonGroupResourceTypes().Where(rt => costScheduleItemResult.ResourceTypeTotals.GetValueOrDefault(rt).IsNullOrZero()).ToArray();

	        // Margin is part of this sum, unlike in the per-type markup total. Margin from unused
	        // types therefore reaches the used types only through this adjustment.
	        var staffing = unusedResourceTypes.Select(rt => spreadResult.HiddenItemSpread.TotalValuePerResourceType.GetValueOrDefault(rt)).Sum();
	        var overhead = unusedResourceTypes.Select(rt => spreadResult.OverheadSpread.TotalValuePerResourceType.GetValueOrDefault(rt)).Sum();
	        var riskAndOpportunity = unusedResourceTypes.Select(rt => spreadResult.RiskAndOpportunitySpread.TotalValuePerResourceType.GetValueOrDefault(rt)).Sum();
	        var preAdjustment = unusedResourceTypes.Select(rt => spreadResult.PreMarginAdjustmentSpread.TotalValuePerResourceType.GetValueOrDefault(rt)).Sum();
	        var markup = unusedResourceTypes.Select(rt => spreadResult.MarginSpread.TotalValuePerResourceType.GetValueOrDefault(rt)).Sum();
	        var postAdjustment = unusedResourceTypes.Select(rt => spreadResult.PostMarginAdjustmentSpread.TotalValuePerResourceType.GetValueOrDefault(rt)).Sum();

	        var total = staffing + overhead + riskAndOpportunity + preAdjustment + markup + postAdjustment;
	        return total;
        }

        /// <summary>
        /// Gets the sell rates for each resource of the given type.
        /// </summary>
        private void GetResourceSellRatesForResourceType(CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext context, ICostScheduleItemCalculationResult costScheduleItemResult, decimal marginTotal, ResourceType resourceType, IDictionary<Guid, decimal> results)
        {
            var resourcesForResourceType = context.ResourcesByName.Values.Where(r=> r.ResourceType == resourceType);
	        // The indexer throws if the type has no entry in ResourceTypeTotals. A null total
	        // counts as zero cost.
	        var costScheduleItemResultEstimatedTotal = costScheduleItemResult.ResourceTypeTotals[resourceType].GetValueOrDefault();
			decimal costTotal = costScheduleItemResultEstimatedTotal;				

			// First of all, are there any resource sell rates already set?
			var resourcesWithExistingSellRates = resourcesForResourceType.OfType<IUpdatableBaseResource>().Where(br => br.SellRate.HasValue).ToArray();
			IEnumerable<IResource> resourcesToCalculateSellRatesFor;
			// In every mode except recalculate-all, user-set sell rates go into results unchanged
			// and are left out of the calculation. results.Add throws if the same id is added
			// twice for the item.
			if (context.ProjectSellRateMode != CalculateResourceSellRateMode.SellRatesOnResources)
			{
				// If not recalculating all sell rates, then just transfer all the existing sell rates to the results
				foreach (var re in resourcesWithExistingSellRates)
					results.Add(re.Id, re.SellRate.Value);

				// Then remove those from the remaining calculations
				resourcesToCalculateSellRatesFor = resourcesForResourceType.Except(resourcesWithExistingSellRates);
			}
			else
			{
				// Otherwise, all the resources are valid for mode calculations
				resourcesToCalculateSellRatesFor = resourcesForResourceType;
			}

			// Resources with set rates have their cost taken out of costTotal, and the margin they
			// already earn is taken out of marginTotal. This way the remaining margin is shared
			// only across the cost that is still open.
			var marginFromResourcesWithSellRates = GetMarginFromResourcesWithSellRates(context, costScheduleItemResult, resourceType, ref costTotal);

			var calculableMargin = marginTotal - marginFromResourcesWithSellRates;
			// With no remaining cost the ratio falls back to 1, which doubles the calculated rate.
			// Example: margin 100 on cost 500 gives 0.2, so a rate of 10 sells at 12.
			var calculableRatio = costTotal != 0 ? calculableMargin / costTotal : 1;

			foreach (var r in resourcesToCalculateSellRatesFor)
			{
				// Is this resource valid for this codeSet?
				if (!costScheduleItemResult.ResourceUsage.ResourceQuantities.ContainsKey(r.Id))
					continue;

				var ru = context.ResourceResultsByName[r.Name];
				var unitMarginAmount = (ru.CalculatedRate * calculableRatio);
				results.Add(r.Id, ru.CalculatedRate + unitMarginAmount);
			}
        }

		/// <summary>
		/// Applies a per-unit markup to the resources, according to the given resource type, which should be the "non-spread" markup, and any other markups that "stack".
		/// </summary>
		/// <remarks>
		/// Note that resources such as group resources, which the user has set their own sell rates for will not have this markup applied.
		/// </remarks>
	    private void ApplyNonMarginMarkupToResourceSellRates(CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext context, ICostScheduleItemCalculationResult costScheduleItemResult, ResourceType resourceType, decimal markupTotal, IDictionary<Guid, decimal> results)
	    {
            // Unlike the margin step, this markup is applied to every entry of the type in
            // results, including user-set rates carried over.
            if (markupTotal == 0)
                return;

		    // Amount to divide by to find the portion per-unit
		    // Can't use 'EstimatedTotal' because that would have been modified by being a MatrixItem
			var resourceTypeTotal = costScheduleItemResult.ResourceTypeTotals[resourceType].GetValueOrDefault();
			// Example: a markup of 60 over a type total of 300 gives 0.2, so a calculated rate of
			// 10 gains 2.
			var portionMarkup = resourceTypeTotal != 0 ? markupTotal / resourceTypeTotal : 0;
    
			// Don't do anything if the markup is zero per unit
			if (portionMarkup == 0)
				return;

			// Apply the markup portion
			foreach (var resourceId in results.Keys.ToArray())
			{ 
				var ru = context.ResourceResultsById[resourceId];
				if (ru.ResourceType != resourceType)
					continue;

	            var portionMarkupAmount = ru.CalculatedRate * portionMarkup;

				results[resourceId] += portionMarkupAmount;
			}
	    }

	    private decimal GetMarginFromResourcesWithSellRates(CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext context, ICostScheduleItemCalculationResult costScheduleItemResult, ResourceType resourceType, ref decimal costTotal)
	    {
		    // In recalculate-all mode every rate is derived, so no margin is locked in and
		    // costTotal is left unchanged.
		    if (context.ProjectSellRateMode == CalculateResourceSellRateMode.SellRatesOnResources)
			    // No resources are truly set, as they are all recalculated
			    return 0M;

			decimal marginFromResourcesWithSellRates = 0;
			foreach (var rq in costScheduleItemResult.ResourceUsage.ResourceQuantities)
			{
				// Usage entries whose resource is not an IBaseResource, belongs to another type or
				// has no sell rate add nothing.
				var resource = context.ResourcesById[rq.Key] as IBaseResource;
				if (resource == null
					|| resource.ResourceType != resourceType
					|| !resource.SellRate.HasValue)
					continue;

				var ru = context.ResourceResultsById[rq.Key];
				var calculatedTotalCost = ru.CalculatedRate * rq.Value;
				var sellRateValue = resource.SellRate.Value * rq.Value;
				// Margin is quantity times the gap between sell and calculated rate. Example: 5
				// units at a sell rate of 12 against a calculated rate of 10 give a margin of 10
				// and remove 50 from costTotal.
				var margin = sellRateValue - calculatedTotalCost;
				marginFromResourcesWithSellRates += margin;
				costTotal -= calculatedTotalCost;
			}

			return marginFromResourcesWithSellRates;
	    }
		#endregion

	}





}
