/*
 * Runs the deferred income calculation over a context; returns nothing, so output goes through the
 * context.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IAdvancedDeferredIncomeCalculator
	{
		void Calculate(IAdvancedDeferredIncomeCalculationContext context);
	}
}
