using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome
{
	/// <summary>
	/// Prices each entry through the item calculator, then runs a cumulative total in date order.
	/// Advanced and deferred income must cancel out: whatever is left is the unbalanced amount.
	/// </summary>
	public class AdvancedDeferredIncomeCalculator : IAdvancedDeferredIncomeCalculator
	{
		private readonly IAdvancedDeferredIncomeItemCalculator _itemCalculator;

		public AdvancedDeferredIncomeCalculator(IAdvancedDeferredIncomeItemCalculator itemCalculator)
		{
			_itemCalculator = itemCalculator;
		}

		public void Calculate(IAdvancedDeferredIncomeCalculationContext context)
		{
			var cumulativeValue = 0m;
			foreach (var model in context.CalculationModels.OrderBy(m => m.Date))
			{
				_itemCalculator.Calculate(context, model);
				cumulativeValue += model.Value ?? 0m;
				model.CumulativeValue = cumulativeValue;
			}

			context.UnbalancedAmount = cumulativeValue;
		}
	}
}
