/*
 * Works out spread results for heading items (text-only items that have at least one child) by
 * combining the spread results of their direct children, from the deepest headings up.
 * CalculateHeadingTotals builds parent-to-children lookups and starts at the top-level headings,
 * whose parent id is Guid.Empty. CalculateTotalForHeading recurses into child headings first,
 * because a parent reads its children's results back from context.ProjectSpreadResult. Each
 * heading's result is then written into that shared dictionary. Results for non-heading items must
 * already be in that dictionary before the call, or they are left out of the sums.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.HeadingValue
{
	public class SpreadCalculatorHeadingValueGenerator : ISpreadCalculatorHeadingValueGenerator
	{
		public void CalculateHeadingTotals(
			ISpreadCalculatorContext context)
		{
			// for performance - we can quickly go from children ids based on a parent id
			var	itemIdsByParentId = context.DirectCostScheduleItemsById.Values
				.GroupBy(i => i.ParentId)
				.ToDictionaryWithCapacity(
					i => i.Key,
					i => i.Select(item => item.Id)
						.ToArray());

			// A text-only item with no children is not a heading here. This query is deferred, so
			// it runs again each time it is enumerated: once for the grouping below and once for
			// the top-level loop.
			var	headingItems = context.DirectCostScheduleItemsById.Values
				.Where(i => i.Mode == CostScheduleItemMode.TextOnly && itemIdsByParentId.ContainsKey(i.Id));

			// for performance - we can quickly go from parent ids to it's child heading items
			var	headingItemsByParentId = headingItems
				.GroupBy(i => i.ParentId)
				.ToDictionary(
					i => i.Key,
					i => i.ToArray());

			// loop over top level heading items and begin the calculations
			foreach (var headingItem in headingItems.Where(i => i.ParentId == Guid.Empty).ToArray())
			{
				// Nested headings are reached only by recursion through headingItemsByParentId. A
				// heading whose parent is not itself a heading (or the root) is never visited.
				this.CalculateTotalForHeading(
					context, 
					headingItem, 
					headingItemsByParentId, 
					itemIdsByParentId
				);
			}
		}

		/// <summary>
		/// The recursion depth equals the nesting depth of headings. Each heading is visited once
		/// per call of CalculateHeadingTotals.
		/// </summary>
		private void CalculateTotalForHeading(
			ISpreadCalculatorContext context,
			IDirectScheduleItemForSpreadCalculations headingItem,
			System.Collections.Generic.Dictionary<Guid, IDirectScheduleItemForSpreadCalculations[]> headingItemsByParentId,
			System.Collections.Generic.Dictionary<Guid, Guid[]> itemIdsByParentId)
		{
			var spread = new DirectCostScheduleItemSpreadResult();

			// first, LOOP TO OUR CHILD HEADING ITEMS FIRST (RECURSSIvELY)
			// to guarantee they are done before we do the work for our parent item
			if (headingItemsByParentId.ContainsKey(headingItem.Id))
			{
				// Each child heading stores its result in the shared dictionary before the query
				// below runs, so the parent's totals include it.
				foreach (var item in headingItemsByParentId[headingItem.Id])
				{
					this.CalculateTotalForHeading(
						context, 
						item, 
						headingItemsByParentId, 
						itemIdsByParentId);
				}
			}

			// The index lookup cannot miss, because a heading is only selected if it has children.
			// Entries flagged IsSummation are skipped, so only the children's own results are
			// summed. The Contains check is a linear search over the child id array for every
			// stored result.
			var derivedSpreadsOfChildItemsExcludingSummations = context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById
				.Where(r =>
					itemIdsByParentId[headingItem.Id].Contains(r.Key) &&
					r.Value.IsSummation == false)
				.Select(r => r.Value)
				.ToArray();

			// Each of the ten lookups below is merged on its own across the same children, using
			// the same MergeDecimalLookups pattern.
			spread.HiddenItemSpread.RegularSpreadValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.HiddenItemSpread.RegularSpreadValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.HiddenItemSpread.SpecificAllocationValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.HiddenItemSpread.SpecificAllocationValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.OverheadSpread.RegularSpreadValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.OverheadSpread.RegularSpreadValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.OverheadSpread.SpecificAllocationValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.OverheadSpread.SpecificAllocationValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.MarginSpread.RegularSpreadValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.MarginSpread.RegularSpreadValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.MarginSpread.SpecificAllocationValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.MarginSpread.SpecificAllocationValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.PreMarginAdjustmentSpread.RegularSpreadValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.PreMarginAdjustmentSpread.RegularSpreadValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.PreMarginAdjustmentSpread.SpecificAllocationValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.PreMarginAdjustmentSpread.SpecificAllocationValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.PostMarginAdjustmentSpread.RegularSpreadValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.PostMarginAdjustmentSpread.RegularSpreadValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.PostMarginAdjustmentSpread.SpecificAllocationValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.PostMarginAdjustmentSpread.SpecificAllocationValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.RiskAndOpportunitySpread.RegularSpreadValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.RiskAndOpportunitySpread.RegularSpreadValue)
					.ToArray()
					.MergeDecimalLookups();

			spread.RiskAndOpportunitySpread.SpecificAllocationValue =
				derivedSpreadsOfChildItemsExcludingSummations
					.Select(r => r.RiskAndOpportunitySpread.SpecificAllocationValue)
					.ToArray()
					.MergeDecimalLookups();

			// Enumerable.Sum over nullable decimals skips nulls and returns 0 for no children, so
			// these totals are never null.
			spread.SellTotal =
				derivedSpreadsOfChildItemsExcludingSummations.Sum(i => i.SellTotal);

			spread.SellTotalIncludingTax =
				derivedSpreadsOfChildItemsExcludingSummations.Sum(i => i.SellTotalIncludingTax);

			spread.TaxAmount =
				derivedSpreadsOfChildItemsExcludingSummations.Sum(i => i.TaxAmount);

			// we calculate effective markup if possible
			if (headingItem.EstimatedTotal.IsZero() == false &&
				spread.SellTotal.IsNotNullOrZero())
			{
				// Markup is (sell − estimate) / estimate, then rounded. For example, an estimate
				// of 100 and a sell total of 125 give 25 / 100 = 0.25. If this branch is skipped,
				// EffectiveMarkup keeps the default of a new result.
				spread.EffectiveMarkup =
					((spread.SellTotal.Value - headingItem.EstimatedTotal) / headingItem.EstimatedTotal)
					.Round();
			}

			// Now we need to merge all resource quantities
			// loop once for UnitQuantitiesFromSpreadPerResourceType
			foreach (var type in derivedSpreadsOfChildItemsExcludingSummations
				.SelectMany(r => r.UnitQuantitiesFromSpreadPerResourceType.Keys)
				.Distinct()
				.ToArray())
			{
				// For each resource type, only children that have that key contribute. A type
				// found in one child still gets a merged entry.
				spread.UnitQuantitiesFromSpreadPerResourceType[type] =
					derivedSpreadsOfChildItemsExcludingSummations
						.Where(r => r.UnitQuantitiesFromSpreadPerResourceType.ContainsKey(type))
						.Select(r => r.UnitQuantitiesFromSpreadPerResourceType[type])
						.ToArray()
						.MergeDecimalLookups();
			}

			// loop twice for CarbonFactorQuantitiesFromSpreadPerResourceType
			foreach (var type in derivedSpreadsOfChildItemsExcludingSummations
				.SelectMany(r => r.CarbonFactorQuantitiesFromSpreadPerResourceType.Keys)
				.Distinct()
				.ToArray())
			{
				spread.CarbonFactorQuantitiesFromSpreadPerResourceType[type] =
					derivedSpreadsOfChildItemsExcludingSummations
						.Where(r => r.CarbonFactorQuantitiesFromSpreadPerResourceType.ContainsKey(type))
						.Select(r => r.CarbonFactorQuantitiesFromSpreadPerResourceType[type])
						.ToArray()
						.MergeDecimalLookups();
			}

			// The stored result replaces any entry already held for this heading. It is also what
			// the heading's own parent will read when it sums its children.
			context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[headingItem.Id] = spread;
		}
	}
}
