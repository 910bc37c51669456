/*
 * One dated entry for deferred income: a calculation method beside two nullable inputs, a value
 * and a percentage of contract value, plus a non-nullable cumulative total.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome
{
	public interface IAdvancedDeferredIncomeCalculationModel
	{
		Guid Id { get; set; }

		DateTime Date { get; set; }
		AdvancedDeferredIncomeCalculationMethodEnum CalculationMethod { get; set; }
		decimal? Value { get; set; }
		decimal? PercentageOfContractValue { get; set; }
		decimal CumulativeValue { get; set; }
	}
}
