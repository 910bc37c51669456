/*
 * Runs a line's formula against the estimate context and reports the outcome as a ProjectMessage
 * instead of returning a number.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ICostEstimateLineFormulaExecutor
	{
		ProjectMessage Execute(ICostEstimateCalculationContext costEstimateContext, ICostEstimateLineCalculationResult line);
	}
}
