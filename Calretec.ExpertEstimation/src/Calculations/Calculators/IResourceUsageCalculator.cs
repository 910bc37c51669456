/*
 * Queries resource usage for totals split by resource type or category, with and without sell
 * rates, plus units and carbon factors per type. Most take a read-only usage and a sell-rate mode;
 * totals are nullable decimals. The extending interface adds single non-nullable totals over a
 * concrete ResourceUsage.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IResourceUsageCalculator
	{
		/// <summary>
		/// Looks up the calculated result for one resource by its id.
		/// </summary>
		IBaseResourceCalculationResult GetResourceResult(Guid resourceId);

		/// <summary>
		/// This and the next method give a type's direct total split by whether sell rates apply,
		/// under the chosen sell-rate mode.
		/// </summary>
		decimal? GetBaseResourceTypeDirectTotalWithoutSellRates(ResourceType resourceType, IReadOnlyResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		decimal? GetBaseResourceTypeDirectTotalWithSellRates(ResourceType resourceType, IReadOnlyResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		/// <summary>
		/// The only per-type direct total taking no sell-rate mode.
		/// </summary>
		decimal? GetBaseResourceTypeDirectTotal(ResourceType resourceType, IReadOnlyResourceUsage resourceUsage);

		/// <summary>
		/// Margin total for one resource type from resources with sell rates.
		/// </summary>
		decimal? GetBaseResourceTypeMarginTotalWithSellRates(ResourceType resourceType, IReadOnlyResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		/// <summary>
		/// Returns a concrete Dictionary, unlike the per-type methods below, which return
		/// IDictionary.
		/// </summary>
		Dictionary<ResourceType, decimal?> GetBaseResourceTypeDirectTotals(IReadOnlyResourceUsage itemResourceUsage);

		IDictionary<ResourceType, decimal?> GetBaseResourceTypeDirectTotalsWithSellRates(IReadOnlyResourceUsage itemResourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		IDictionary<ResourceType, decimal?> GetBaseResourceTypeDirectTotalsWithoutSellRates(IReadOnlyResourceUsage itemResourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		IDictionary<ResourceType, decimal?> GetBaseResourceTypeMarginTotalsWithSellRates(IReadOnlyResourceUsage itemResourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		/// <summary>
		/// Category totals, keyed by each Guid in typeCategories; the following method is the
		/// with-sell-rates counterpart.
		/// </summary>
		IDictionary<Guid, decimal?> TotalWithoutSellRatesPerCategory(IEnumerable<Guid> typeCategories, IReadOnlyResourceUsage usage, CalculateResourceSellRateMode resourceSellRateMode);

		IDictionary<Guid, decimal?> TotalWithSellRatesPerCategory(IEnumerable<Guid> typeCategories, IReadOnlyResourceUsage usage, CalculateResourceSellRateMode resourceSellRateMode);

		/// <summary>
		/// For each resource type, a map from unit text to decimal amount.
		/// </summary>
		IDictionary<ResourceType, IDictionary<string, decimal>> UnitsPerResourceType(IReadOnlyResourceUsage usage);

		/// <summary>
		/// For each resource type, carbon factors keyed by Guid.
		/// </summary>
		IDictionary<ResourceType, IDictionary<Guid, decimal>> CarbonFactorsPerResourceType(IReadOnlyResourceUsage usage);
	}

	/// <summary>
	/// Adds non-nullable direct, sell, margin and overhead totals from resources with sell rates,
	/// over a concrete ResourceUsage rather than the read-only interface.
	/// </summary>
	public interface IResourceUsageCalculatorWithSellRates : IResourceUsageCalculator
	{
		decimal DirectTotalFromResourcesWithSellRates(ResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		decimal SellTotalFromResourcesWithSellRates(ResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		decimal MarginTotalFromResourcesWithSellRates(ResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode);

		decimal OverheadTotalFromResourcesWithSellRates(ResourceUsage resourceUsage, CalculateResourceSellRateMode resourceSellRateMode);
	}
}
