/*
 * Calculates a cost estimate into a separate result object, told whether the parent cost schedule
 * item is excluded from the project.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ICostEstimateCalculator
	{
		void Calculate(ICostEstimateCalculationContext costEstimateContext, ICostEstimate estimate, ICostEstimateCalculationResult estimateResult, bool isParentCostScheduleItemExcludedFromProject);
	}
}
