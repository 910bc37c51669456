/*
 * Runs the deferred cost calculation over a context; returns nothing, so output goes through the
 * context.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IAdvancedDeferredCostCalculator
	{
		void Calculate(IAdvancedDeferredCostCalculationContext context);
	}
}
