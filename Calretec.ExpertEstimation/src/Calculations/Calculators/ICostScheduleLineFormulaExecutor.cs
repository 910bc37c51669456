/*
 * Runs a schedule line's formula and returns the quantity directly, null allowed, rather than a
 * ProjectMessage.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ICostScheduleLineFormulaExecutor
	{
		decimal? Execute(ICostScheduleCalculationContext costScheduleContext, ICostScheduleLineCalculationResult line);
	}
}
