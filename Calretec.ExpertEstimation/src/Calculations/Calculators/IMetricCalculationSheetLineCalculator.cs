/*
 * Calculates one metric sheet line model within the sheet context; returns nothing, so results are
 * written to the line model.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IMetricCalculationSheetLineCalculator
	{
		void Calculate(IMetricCalculationSheetCalculationContext sheetContext, IMetricCalculationSheetLineCalculationModel line);
	}
}
