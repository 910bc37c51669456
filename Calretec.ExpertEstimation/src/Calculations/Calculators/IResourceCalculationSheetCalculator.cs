/*
 * Calculates a resource calculation sheet into a separate result object using a shared context;
 * returns nothing.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IResourceCalculationSheetCalculator
	{
		void Calculate(IResourceCalculationSheetCalculationContext calculationContext, IResourceCalculationSheet sheet, IResourceCalculationSheetCalculationResult sheetResult);
	}
}
