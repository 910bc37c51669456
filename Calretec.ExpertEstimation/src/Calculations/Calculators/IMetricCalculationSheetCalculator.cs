/*
 * Calculates a metric sheet into its calculation model through the given context; returns nothing,
 * so results land in the model.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IMetricCalculationSheetCalculator
	{
		void Calculate(IMetricCalculationSheetCalculationContext calculationContext, IMetricCalculationSheetCalculationModel calculationSheetCalculationModel);
	}
}
