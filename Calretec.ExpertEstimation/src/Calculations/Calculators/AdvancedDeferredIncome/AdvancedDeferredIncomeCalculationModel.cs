using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome
{
	/// <summary>
	/// One advanced deferred income entry as the calculator sees it; the calculator fills
	/// CumulativeValue (and Value for entries priced as a percentage of the contract value).
	/// </summary>
	public class AdvancedDeferredIncomeCalculationModel : IAdvancedDeferredIncomeCalculationModel
	{
		public AdvancedDeferredIncomeCalculationModel(Guid id, DateTime date, AdvancedDeferredIncomeCalculationMethodEnum calculationMethod, decimal? value, decimal? percentageOfContractValue)
		{
			Id = id;
			Date = date;
			CalculationMethod = calculationMethod;
			Value = value;
			PercentageOfContractValue = percentageOfContractValue;
		}

		public Guid Id { get; set; }

		public DateTime Date { get; set; }

		public AdvancedDeferredIncomeCalculationMethodEnum CalculationMethod { get; set; }

		public decimal? Value { get; set; }

		public decimal? PercentageOfContractValue { get; set; }

		public decimal CumulativeValue { get; set; }
	}
}
