/*
 * Works out, per resource id, the markup quantity that one cost estimate line carries into other
 * lines of the same estimate. It first walks recursively through every non-excluded line that
 * references the given line, and then the lines referencing those. It sums each reference's
 * resource quantities scaled by the parent quantities into a shared context. When parent markups
 * are supplied, they are also apportioned to this line twice: once by the line's own resource
 * quantities and once by the walked markups. Both results are merged into the same dictionary that
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.MarkupResourceQuantities
{
	public class MarkupResourceQuantitiesCalculator : IMarkupResourceQuantitiesCalculator, IAmACodeAllocationCalculatorDependency
	{
		/// <summary>
		/// Parent quantities default to one, which leaves the walk's quantities unscaled; a fresh
		/// context per call means nothing accumulated by an earlier call carries over.
		/// </summary>
		public Dictionary<Guid, decimal> GetQuantities(
			ICodeSetCostEstimateCalculationResultCalculatorContext costEstimateContext,
			ICodeSetCostEstimateLineCalculatorContext costEstimateLineContext,
			decimal parentLineQuantity = decimal.One,
			decimal parentBaseQuantity = decimal.One,
			IEnumerable<KeyValuePair<Guid, decimal>> parentMarkups = null)
		{
			var markupContext = new MarkupResourceQuantitiesCalculatorContext(costEstimateLineContext.CostEstimateLine.Id, costEstimateContext.CostEstimateCalculationResult.LineResults, parentLineQuantity, parentBaseQuantity);

			GetMarkupResourceQuantities(markupContext, costEstimateLineContext.CostEstimateLineCalculationResult);

			// This call omits parentLineQuantity, so it gets one; base quantity then cancels in
			// the cost-estimate formula.
			var calculatedMarkupsBasedOnCostPerMarkup = GetMarkupsForResourceQuantities(parentMarkups, costEstimateLineContext.CostEstimateLineCalculationResult.ResourceUsage.ResourceQuantities, costEstimateContext.CostEstimateCalculationResult.ResourceUsage.ResourceQuantities, false, parentBaseQuantity);
			var calculatedMarkupsBasedOnMarkups = GetMarkupsForResourceQuantities(parentMarkups, markupContext.Markups, costEstimateContext.CostEstimateCalculationResult.ResourceUsage.ResourceQuantities, true, parentBaseQuantity, parentLineQuantity);
			
			// Both proportional results were computed before either merge, so neither sees the
			// other's contribution or the merged totals.
			markupContext.Markups.MergeDecimalLookups(calculatedMarkupsBasedOnMarkups);
			markupContext.Markups.MergeDecimalLookups(calculatedMarkupsBasedOnCostPerMarkup);
			
			return markupContext.Markups;
		}

		/// <summary>
		/// Returns null when there are no parent markups. Otherwise only markups whose resource
		/// appears in the line's quantities are kept. Entries whose proportional quantity is null
		/// are dropped before building the dictionary, which reads Value.
		/// </summary>
		private Dictionary<Guid, decimal> GetMarkupsForResourceQuantities(
			IEnumerable<KeyValuePair<Guid, decimal>> parentMarkups,
			IDictionary<Guid, decimal> costEstimateLineResourceQuantities,
			IDictionary<Guid, decimal> costEstimateResourceQuantities,
			bool basedOnMarkups,
			decimal parentBaseQuantity = decimal.One,
			decimal parentLineQuantity = decimal.One)
		{
			if (parentMarkups == null)
			{
				return null;
			}

			return parentMarkups
				.Where(markup => costEstimateLineResourceQuantities.Keys.Contains(markup.Key))
				.Select(markup => new
				{
					ResourceId = markup.Key,
					AdjustedResourceQuantity = basedOnMarkups
							? GetProportionalQuantityForMarkups(markup.Key, markup.Value, costEstimateLineResourceQuantities, costEstimateResourceQuantities, parentBaseQuantity, parentLineQuantity)
							: GetProportionalQuantityForCostEstimate(markup.Key, markup.Value, costEstimateLineResourceQuantities, costEstimateResourceQuantities, parentBaseQuantity, parentLineQuantity),
				})
				.WithoutNullElements(anon => anon.AdjustedResourceQuantity)
				.ToDictionaryWithCapacity(markup => markup.ResourceId, markup => markup.AdjustedResourceQuantity.Value);
		}
		
		private static decimal? GetProportionalQuantityForCostEstimate(Guid parentMarkupResourceId, decimal parentMarkupQuantity, IDictionary<Guid, decimal> costEstimateLineResourceQuantities, IDictionary<Guid, decimal> costEstimateResourceQuantities, decimal parentBaseQuantity, decimal parentLineQuantity)
		{
			if (parentMarkupQuantity.IsApproxZero())
			{
				return null;
			}

			if (!costEstimateLineResourceQuantities.TryGetValue(parentMarkupResourceId, out var costPerMarkup))
			{
				return null;
			}

			if (costPerMarkup.IsApproxZero())
			{
				return null;
			}

			if (!costEstimateResourceQuantities.TryGetValue(parentMarkupResourceId, out var totalCost))
			{
				return null;
			}

			if (totalCost.IsApproxZero())
			{
				return null;
			}

			return ((costPerMarkup / parentBaseQuantity) / ((totalCost / parentBaseQuantity) * parentLineQuantity)) * parentMarkupQuantity;
		}

		/// <summary>
		/// Same guards as the cost-estimate variant, but the line quantity is not divided by base.
		/// Markup 6, total 80, base 2, line quantity 3, parent markup 4 gives 6/(40*3)*4 = 0.2.
		/// </summary>
		private static decimal? GetProportionalQuantityForMarkups(
			Guid parentMarkupResourceId,
			decimal parentMarkupQuantity,
			IDictionary<Guid, decimal> costEstimateLineResourceQuantities,
			IDictionary<Guid, decimal> costEstimateResourceQuantities,
			decimal parentBaseQuantity,
			decimal parentLineQuantity)
		{
			if (parentMarkupQuantity.IsApproxZero())
			{
				return null;
			}

			if (!costEstimateLineResourceQuantities.TryGetValue(parentMarkupResourceId, out var costPerMarkup))
			{
				return null;
			}

			if (costPerMarkup.IsApproxZero())
			{
				return null;
			}

			if (!costEstimateResourceQuantities.TryGetValue(parentMarkupResourceId, out var totalCost))
			{
				return null;
			}

			if (totalCost.IsApproxZero())
			{
				return null;
			}

			return (costPerMarkup / ((totalCost / parentBaseQuantity) * parentLineQuantity)) * parentMarkupQuantity;
		}
		
		/// <summary>
		/// Lines are visited in LineNumber order. Each referenced and referencing line pair is
		/// recorded in AccountedFor before recursing. Every recursive call therefore follows a
		/// newly recorded pair, so a circular reference between lines ends once its pairs are used
		/// up.
		/// </summary>
		private void GetMarkupResourceQuantities(IMarkupResourceQuantitiesCalculatorContext markupContext, ICostEstimateLineCalculationResult line)
		{
			var calculatedLinesWithMatchingReference = markupContext.CostEstimateLineCalculationResults
				.Where(r => r.ReferencedLineResourceUsage.ContainsKey(line.Id) && !r.IsExcluded)
				.OrderBy(l => l.LineNumber)
				.ToArray();

			if (!markupContext.AccountedFor.ContainsKey(line.Id))
			{
				markupContext.AccountedFor.Add(line.Id, new HashSet<Guid>());
			}

			// The filter is evaluated lazily, so a pair added deeper in the recursion is skipped
			// when the loop reaches it here.
			foreach (var matchingLine in calculatedLinesWithMatchingReference.Where(r => !markupContext.AccountedFor[line.Id].Contains(r.Id)))
			{
				// Update the markup quantity by proportional amount for the line.
				matchingLine.ReferencedLineResourceUsage[line.Id].ResourceQuantities.ForEach(resourceQuantity =>
				{
					markupContext.Markups[resourceQuantity.Key] = CalculateUpdatedResourceMarkupQuantity(markupContext, line, resourceQuantity);
				});

				// Add to accounted for list so that markup quantities are only updated once for each resource reference.
				markupContext.AccountedFor[line.Id].Add(matchingLine.Id);

				// Pass matching line to iterate over it's children.
				GetMarkupResourceQuantities(markupContext, matchingLine);
			}
		}

		private decimal CalculateUpdatedResourceMarkupQuantity(IMarkupResourceQuantitiesCalculatorContext markupContext, ICostEstimateLineCalculationResult line, KeyValuePair<Guid, decimal> resourceQuantity)
		{
			var quantity = GetQuantity(markupContext, line, resourceQuantity);

			// Adds to the running total for the resource, so references reached by several paths
			// accumulate.
			return markupContext.Markups.GetValueOrDefault(resourceQuantity.Key) + quantity;
		}

		private decimal GetQuantity(IMarkupResourceQuantitiesCalculatorContext markupContext, ICostEstimateLineCalculationResult line, KeyValuePair<Guid, decimal> resourceQuantity)
		{
			// Parent base quantity must be non-zero, as decimal division by zero throws. If the
			// line being walked itself references the original line, the quantity is scaled by
			// that reference's share of the line's total for the resource. For example, value 10,
			// base 2 and line quantity 3 give 15. A share of 4 out of 8 makes it 7.5. A total near
			// zero gives zero.
			var quantity = (resourceQuantity.Value / markupContext.ParentBaseQuantity) * markupContext.ParentLineQuantity;

			if (line.ReferencedLineResourceUsage.TryGetValue(markupContext.CostEstimateLineId, out var resourceUsageReference))
			{
				var totalResourceQuantity = line.ReferencedLineResourceUsage.Sum(rr => rr.Value.ResourceQuantities.GetValueOrDefault(resourceQuantity.Key));
				var resourceUsageReferenceQuantity = resourceUsageReference.ResourceQuantities.GetValueOrDefault(resourceQuantity.Key);

				quantity = totalResourceQuantity.IsApproxZero()
					? decimal.Zero
					: (resourceUsageReferenceQuantity / totalResourceQuantity) * quantity;
			}

			return quantity;
		}
		
	}
}
