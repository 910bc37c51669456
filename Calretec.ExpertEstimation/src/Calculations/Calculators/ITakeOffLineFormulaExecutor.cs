/*
 * Runs a take-off line's formula and reports the outcome as a ProjectMessage, not a value.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ITakeOffLineFormulaExecutor
	{
		ProjectMessage Execute(ITakeOffCalculationContext takeOffContext, ITakeOffLineCalculationResult line);
	}
}
