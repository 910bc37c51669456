/*
 * Runs a resource sheet line's formula against the sheet context and reports the outcome as a
 * ProjectMessage, not a value.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IResourceCalculationSheetLineFormulaExecutor
	{
		ProjectMessage Execute(IResourceCalculationSheetCalculationContext context, IResourceCalculationSheetLineCalculationResult line);
	}
}
