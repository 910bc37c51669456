using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome
{
	/// <summary>
	/// The entry is a share of the contract value (a fraction, as AsPercentageOf gives it); its
	/// value is worked out from the contract value.
	/// </summary>
	public class AdvancedDeferredIncomeItemPercentageOfContractCalculator : IAdvancedDeferredIncomeItemPercentageOfContractCalculator
	{
		public void Calculate(IAdvancedDeferredIncomeCalculationContext context, IAdvancedDeferredIncomeCalculationModel model)
		{
			model.Value = model.PercentageOfContractValue.HasValue
				? context.ContractValue * model.PercentageOfContractValue.Value
				: (decimal?)null;
		}
	}
}
