/*
 * Works out, per resource type, the direct-cost totals that must stay out of each spread pool and
 * passes them to the matching excluded-from pools of the supplied direct pool. Schedule items are
 * first narrowed to those that are not rate-only, not provisional and whose id the selection
 * helper returns as valid. Spread group items come straight from the context and are handled in
 * separate passes. For each of the six pools (overhead, margin, pre-adjustment, post-adjustment,
 * hidden item, risk and opportunities), one pass over items and one over spread groups picks those
 * that do not receive that spread. Their combined totals are then handed to the pool.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;

public class DirectTotalExcludedFromPoolSpreadPopulator : IDirectTotalExcludedFromPoolSpreadPopulator
{
	/// <summary>
	/// Supplies the set of item ids that may take part in spreading; the item filter below keeps
	/// only items whose id is in that set.
	/// </summary>
	private readonly ISpreadItemSelectionHelpers _spreadItemSelectionHelpers;

	public DirectTotalExcludedFromPoolSpreadPopulator(ISpreadItemSelectionHelpers spreadItemSelectionHelpers)
	{
		_spreadItemSelectionHelpers = spreadItemSelectionHelpers;
	}

	/// <summary>
	/// Each pool receives two contributions, item totals first and then spread group totals. The
	/// margin passes use base direct totals without sell rates; every other pass uses the stored
	/// resource type totals.
	/// </summary>
	public void PopulateDirectTotalExcludedFromPools(ISpreadCalculatorContext context, IDirectCostSpreadPool direct)
	{
		// Built from the context's base resource calculation results and used only by the two
		// margin passes.
		var resourceUsageCalc = new ResourceUsageCalculator(context.BaseResourceCalculationResults);

		var validItemIds = _spreadItemSelectionHelpers.GetValidSpreadItemIds(context);

		//items in a spreadgroup are paied attention to in the spreadgroup loop,
		//filter them out because we dont want to double count them.
		var contributingItemsNotInASpreadGroup = context.DirectCostScheduleItemsById.Values
			.Where(item => item.ItemType != CostScheduleItemType.RateOnly
			               && item.Mode != CostScheduleItemMode.Provisional
			               && validItemIds.Contains(item.Id))
			.ToDictionaryWithCapacity(i => i.Id, i => i);

		// Keyed by the item object itself, so the selection and value delegates in the passes
		// below work on the key; the Guid and item pair in the value is carried along.
		var resultLookup = context.DirectCostScheduleItemsById
			.Where(r => contributingItemsNotInASpreadGroup.ContainsKey(r.Key))
			.ToDictionary(k => contributingItemsNotInASpreadGroup[k.Key],
				v => v);

		#region Overhead Spread

		AddItemValueToExcludedFromPool(resultLookup, itemResult => itemResult.ResourceTypeTotals,
			item => !item.ReceivesOverheadSpread, direct.DirectTotalExcludedFromOverheadSpread);

		AddSpreadGroupValueToExcludedFromPool(context.SpreadGroupItems,
			spreadGroupItem => spreadGroupItem.BaseResourceTypeTotals,
			spreadGroupItem => !spreadGroupItem.ReceivesOverheadSpread,
			direct.DirectTotalExcludedFromOverheadSpread);

		#endregion

		#region Margin Spread

		// An item is also excluded from margin when it overrides margin at item level. For
		// example, ReceivesMarginSpread true with MarginType OverrideMargin and ApplyToItemType
		// Item is still excluded, while spread groups are tested only on ReceivesMarginSpread.
		AddItemValueToExcludedFromPool(resultLookup,
			itemResult => resourceUsageCalc.GetBaseResourceTypeDirectTotalsWithoutSellRates(
				itemResult.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType),
			item => !item.ReceivesMarginSpread ||
			        (item.MarginType == MarginType.OverrideMargin &&
			         item.ApplyToItemType == ApplyMarginToItemType.Item),
			direct.DirectTotalExcludedFromMarginSpread);

		// Base direct totals without sell rates are computed from the group's ResourceUsage with
		// the same sell rate type setting as the item pass.
		AddSpreadGroupValueToExcludedFromPool(context.SpreadGroupItems,
			spreadGroupItem => resourceUsageCalc.GetBaseResourceTypeDirectTotalsWithoutSellRates(
				spreadGroupItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType),
			spreadGroupItem => !spreadGroupItem.ReceivesMarginSpread,
			direct.DirectTotalExcludedFromMarginSpread);

		#endregion

		#region PreAdjustment Spread

		AddItemValueToExcludedFromPool(resultLookup, itemResult => itemResult.ResourceTypeTotals,
			item => !item.ReceivesPreAdjustmentSpread, direct.DirectTotalExcludedFromPreAdjustmentSpread);

		AddSpreadGroupValueToExcludedFromPool(context.SpreadGroupItems,
			spreadGroupItem => spreadGroupItem.BaseResourceTypeTotals,
			spreadGroupItem => !spreadGroupItem.ReceivesPreAdjustmentSpread,
			direct.DirectTotalExcludedFromPreAdjustmentSpread);

		#endregion

		#region PostAdjustment Spread

		AddItemValueToExcludedFromPool(resultLookup,
			itemResult => itemResult.ResourceTypeTotals,
			item => !item.ReceivesPostAdjustmentSpread,
			direct.DirectTotalExcludedFromPostAdjustmentSpread);

		AddSpreadGroupValueToExcludedFromPool(context.SpreadGroupItems,
			spreadGroupItem => spreadGroupItem.BaseResourceTypeTotals,
			spreadGroupItem => !spreadGroupItem.ReceivesPostAdjustmentSpread,
			direct.DirectTotalExcludedFromPostAdjustmentSpread);

		#endregion

		#region Hidden Item Spread

		AddItemValueToExcludedFromPool(resultLookup, itemResult => itemResult.ResourceTypeTotals,
			item => !item.ReceivesHiddenItemSpread, direct.DirectTotalExcludedFromHiddenItemSpread);

		AddSpreadGroupValueToExcludedFromPool(context.SpreadGroupItems,
			spreadGroupItem => spreadGroupItem.BaseResourceTypeTotals,
			spreadGroupItem => !spreadGroupItem.ReceivesHiddenItemSpread,
			direct.DirectTotalExcludedFromHiddenItemSpread);

		#endregion

		#region Risk And Opportunities

		AddItemValueToExcludedFromPool(resultLookup, itemResult => itemResult.ResourceTypeTotals,
			item => !item.ReceivesRiskAndOpportunitiesSpread,
			direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread);

		AddSpreadGroupValueToExcludedFromPool(context.SpreadGroupItems,
			spreadGroupItem => spreadGroupItem.BaseResourceTypeTotals,
			spreadGroupItem => !spreadGroupItem.ReceivesRiskAndOpportunitiesSpread,
			direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread);

		#endregion
	}

	/// <summary>
	/// Tests selectionCriteria on each key, maps every chosen item to its resource type dictionary
	/// and merges them with CombineResourceTypeTotalCollections. The result goes to the pool in a
	/// single call, which is made even when nothing was selected.
	/// </summary>
	private void AddItemValueToExcludedFromPool(Dictionary<IDirectScheduleItemForSpreadCalculations,
				KeyValuePair<Guid, IDirectScheduleItemForSpreadCalculations>> itemLookup,
		Func<IDirectScheduleItemForSpreadCalculations, IDictionary<ResourceType, decimal?>> resourceUsageCalculation,
		Func<IDirectScheduleItemForSpreadCalculations, bool> selectionCriteria,
		ISpreadPool excludedSpreadPool)
	{
		var resourceTypeTotals = itemLookup
			.Where(i => selectionCriteria(i.Key))
			.Select(i => resourceUsageCalculation(i.Key)).CombineResourceTypeTotalCollections();

		excludedSpreadPool.AddResourceTypeValueToPool(resourceTypeTotals);
	}

	/// <summary>
	/// Works like the item version, but over the spread group items as given, with no type, mode or
	/// id filtering.
	/// </summary>
	private void AddSpreadGroupValueToExcludedFromPool(IEnumerable<ISpreadGroupSpreadItem> spreadGroupItemLookup,
		Func<ISpreadGroupSpreadItem, IDictionary<ResourceType, decimal?>> resourceUsageCalculation,
		Func<ISpreadGroupSpreadItem, bool> selectionCriteria,
		ISpreadPool excludedSpreadPool)
	{
		var resourceTypeTotals = spreadGroupItemLookup
			.Where(selectionCriteria)
			.Select(resourceUsageCalculation).CombineResourceTypeTotalCollections();

		excludedSpreadPool.AddResourceTypeValueToPool(resourceTypeTotals);
	}
}
