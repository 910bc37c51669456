using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax.Strategies;

/// <summary>
/// Picks a tax calculation per item by item type and, optionally, by whether the item is a
/// provisional line item.
/// </summary>
public abstract class SpreadCalculatorTaxGeneratorStrategyBase : ISpreadCalculatorTaxGeneratorStrategy
{
	public bool UseThisStrategy(IDirectScheduleItemForSpreadCalculations item)
	{
		if (item.ItemType != ItemType)
		{
			return false;
		}

		// A null IsProvisionalItem matches every mode; otherwise the item must be provisional
		// exactly when the flag is true.
		if (IsProvisionalItem.HasValue)
		{
			return (item.Mode == CostScheduleItemMode.Provisional) == IsProvisionalItem;
		}

		return true;
	}

	public abstract void CalculateTax(IDirectCostScheduleItemSpreadResult spreadResult,
		IDirectScheduleItemForSpreadCalculations directCostItem, ISpreadCalculatorContext context);

	//signifies if a strategy should return a spreadresult for a given item. Should be null when both true and false are valid.
	public abstract bool? IsProvisionalItem { get; }

	public abstract CostScheduleItemType ItemType { get; }
}
