using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost
{
	/// <summary>
	/// Runs a cumulative total over the entries in date order. Advanced and deferred costs must
	/// cancel out: whatever is left at the end is the unbalanced amount.
	/// </summary>
	public class AdvancedDeferredCostCalculator : IAdvancedDeferredCostCalculator
	{
		public void Calculate(IAdvancedDeferredCostCalculationContext context)
		{
			var cumulativeValue = 0m;
			foreach (var model in context.CalculationModels.OrderBy(m => m.Date))
			{
				cumulativeValue += model.Value ?? 0m;
				model.CumulativeValue = cumulativeValue;
			}

			context.UnbalancedAmount = cumulativeValue;
		}
	}
}
