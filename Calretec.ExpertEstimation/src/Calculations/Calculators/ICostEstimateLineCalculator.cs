/*
 * Calculates one estimate line into its own result object, with the estimate-wide context shared
 * across lines.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ICostEstimateLineCalculator
	{
		void Calculate(ICostEstimateCalculationContext costEstimateContext, ICostEstimateLine line, ICostEstimateLineCalculationResult lineResult);
	}
}
