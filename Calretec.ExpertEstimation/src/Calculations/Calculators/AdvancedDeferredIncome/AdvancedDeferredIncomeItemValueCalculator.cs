using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome
{
	/// <summary>
	/// The entry's value is given; its share of the contract value is worked out from it.
	/// </summary>
	public class AdvancedDeferredIncomeItemValueCalculator : IAdvancedDeferredIncomeItemValueCalculator
	{
		public void Calculate(IAdvancedDeferredIncomeCalculationContext context, IAdvancedDeferredIncomeCalculationModel model)
		{
			model.PercentageOfContractValue = model.Value?.AsPercentageOf(context.ContractValue);
		}
	}
}
