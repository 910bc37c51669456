/*
 * Calculates one resource sheet line into its own result object, with the sheet-wide context
 * shared across lines.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IResourceCalculationSheetLineCalculator
	{
		void Calculate(IResourceCalculationSheetCalculationContext sheetContext, IResourceCalculationSheetLine line, IResourceCalculationSheetLineCalculationResult lineResult);
	}
}
