/*
 * Runs one metric calculation sheet line's formula against the sheet-wide context and returns a
 * ProjectMessage for the caller to handle.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    public interface IMetricCalculationSheetLineFormulaExecutor
    {
        ProjectMessage Execute(IMetricCalculationSheetCalculationContext context, IMetricCalculationSheetLineCalculationModel line);
    }
}
