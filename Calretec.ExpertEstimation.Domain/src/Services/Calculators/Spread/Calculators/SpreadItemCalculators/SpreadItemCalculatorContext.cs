/*
 * Per-item state passed through an item calculation. It wraps the schedule item and creates a new
 * result seeded with the item's quantity. It also holds the total and allocation dictionaries that
 * SpreadItemCalculatorBase fills in.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
	public abstract class SpreadItemCalculatorContext : ISpreadItemCalculatorContext
	{
		protected SpreadItemCalculatorContext(IDirectScheduleItemForSpreadCalculations spreadItem)
		{
			SpreadItem = spreadItem;
			SpreadResult = new ItemSpreadResult() { Quantity = spreadItem.Quantity }; 
		}
		public IItemSpreadResult SpreadResult { get; }
		public IDirectScheduleItemForSpreadCalculations SpreadItem { get; }

		public decimal Total
		{
			get
			{
				// Contributing items use their estimated total as given, while other items use
				// rate times quantity; for example, a rate of 12.5 with a quantity of 4 gives 50.
				return SpreadItem.ItemType != CostScheduleItemType.Contributing ? SpreadItem.EstimatedRate * SpreadItem.Quantity : SpreadItem.EstimatedTotal;
			}
		}

		public IDictionary<ResourceType, decimal?> TotalsIncludingAllocations { get; set; }
		public IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificHiddenAllocation { get; set; }
		public IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificOverheadAllocation { get; set; }
		public DirectCostScheduleItemSpreadResult CalculationOutputResult { get; set; }
	}

}
