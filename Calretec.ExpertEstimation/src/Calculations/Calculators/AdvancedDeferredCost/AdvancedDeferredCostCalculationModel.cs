using System;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost
{
	/// <summary>
	/// One advanced deferred cost entry as the calculator sees it; the calculator fills
	/// CumulativeValue.
	/// </summary>
	public class AdvancedDeferredCostCalculationModel : IAdvancedDeferredCostCalculationModel
	{
		public AdvancedDeferredCostCalculationModel(Guid id, DateTime date, decimal? value)
		{
			Id = id;
			Date = date;
			Value = value;
		}

		public Guid Id { get; set; }

		public DateTime Date { get; set; }

		public decimal? Value { get; set; }

		public decimal CumulativeValue { get; set; }
	}
}
