/*
 * Calculates one take-off line into its own result object, sharing the take-off context.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ITakeOffLineCalculator
	{
		void Calculate(ITakeOffCalculationContext takeOffContext, ITakeOffLine line, ITakeOffLineCalculationResult lineResult);
	}
}
