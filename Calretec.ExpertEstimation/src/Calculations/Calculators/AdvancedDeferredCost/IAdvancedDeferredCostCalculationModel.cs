/*
 * One dated entry with an optional Value and a non-nullable CumulativeValue running total.
 */
using System;

namespace Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost
{
	public interface IAdvancedDeferredCostCalculationModel
	{
		Guid Id { get; set; }

		DateTime Date { get; set; }

		decimal? Value { get; set; }
		decimal CumulativeValue { get; set; }
	}
}
