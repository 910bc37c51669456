/*
 * Carries the state for one markup quantity calculation: the original line id, the estimate's line
 * results, the parent scaling quantities, and two dictionaries that the recursive walk fills as it
 * goes.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.MarkupResourceQuantities
{
	public class MarkupResourceQuantitiesCalculatorContext : IMarkupResourceQuantitiesCalculatorContext
	{
		/// <summary>
		/// Running markup quantity per resource id, added to at each visited reference and returned
		/// to the caller.
		/// </summary>
		public Dictionary<Guid, decimal> Markups { get; } = new Dictionary<Guid, decimal>();
		/// <summary>
		/// Maps a referenced line id to the ids of referencing lines already counted, so each pair
		/// adds its quantities only once.
		/// </summary>
		public Dictionary<Guid, HashSet<Guid>> AccountedFor { get; } = new Dictionary<Guid, HashSet<Guid>>();

		public MarkupResourceQuantitiesCalculatorContext(Guid costEstimateLineId, IList<ICostEstimateLineCalculationResult> costEstimateLineCalculationResults, decimal parentLineQuantity, decimal parentBaseQuantity)
		{
			CostEstimateLineId = costEstimateLineId;
			CostEstimateLineCalculationResults = costEstimateLineCalculationResults;
			ParentLineQuantity = parentLineQuantity;
			ParentBaseQuantity = parentBaseQuantity;
		}

		public decimal ParentLineQuantity { get; }
		public decimal ParentBaseQuantity { get; }
		public Guid CostEstimateLineId { get; }
		public IList<ICostEstimateLineCalculationResult> CostEstimateLineCalculationResults { get; }
	}
}
