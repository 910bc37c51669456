/*
 * Hands one advanced deferred income entry to one of two calculators, chosen by its calculation
 * method, and passes the context through unchanged. An entry priced as a percentage of contract
 * value gets its value from the percentage calculator; any other entry gets its percentage from
 * the value calculator.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome
{
	/// <summary>
	/// Hands the entry to the calculator of its calculation method.
	/// </summary>
	public class AdvancedDeferredIncomeItemCalculator : IAdvancedDeferredIncomeItemCalculator
	{
		private readonly IAdvancedDeferredIncomeItemValueCalculator _valueCalculator;
		private readonly IAdvancedDeferredIncomeItemPercentageOfContractCalculator _percentageOfContractCalculator;

		public AdvancedDeferredIncomeItemCalculator(IAdvancedDeferredIncomeItemValueCalculator valueCalculator,
			IAdvancedDeferredIncomeItemPercentageOfContractCalculator percentageOfContractCalculator)
		{
			_valueCalculator = valueCalculator;
			_percentageOfContractCalculator = percentageOfContractCalculator;
		}

		public void Calculate(IAdvancedDeferredIncomeCalculationContext context, IAdvancedDeferredIncomeCalculationModel model)
		{
			// Only PercentageOfContractValue is tested, so every other method, whatever it is,
			// goes to the value calculator.
			if (model.CalculationMethod == AdvancedDeferredIncomeCalculationMethodEnum.PercentageOfContractValue)
			{
				_percentageOfContractCalculator.Calculate(context, model);
			}
			else
			{
				_valueCalculator.Calculate(context, model);
			}
		}
	}
}
