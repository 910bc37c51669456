/*
 * Evaluates a metric calculation sheet one line at a time in line-number order. Each line's
 * formula is compiled through the formula factory and then handed to the line calculator. The
 * total of the last line that has a total is set as the sheet's metric result on the context.
 */
using System.Linq;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    public class MetricCalculationSheetCalculator : IMetricCalculationSheetCalculator
    {
        private readonly IMetricCalculationSheetLineCalculator _lineCalculator;
        private readonly IFormulaFactory<MetricCalculationSheetLineCalculationContext> _formulaFactory;

        public MetricCalculationSheetCalculator(IMetricCalculationSheetLineCalculator lineCalculator, IFormulaFactory<MetricCalculationSheetLineCalculationContext> formulaFactory)
        {
            _lineCalculator = lineCalculator;
            _formulaFactory = formulaFactory;
        }

        public void Calculate(IMetricCalculationSheetCalculationContext context, IMetricCalculationSheetCalculationModel calculationSheetCalculationModel)
        {
            // An empty sheet returns early, and no metric result is set on the context.
            if (!calculationSheetCalculationModel.Lines.Any())
            {
                return;
            }

            foreach (var sheetLine in calculationSheetCalculationModel.Lines.OrderBy(l => l.LineNumber))
            {
                // Formulas are compiled again on every Calculate call, and the result is stored on
                // the line for the executor to run.
                sheetLine.CompiledFormula = _formulaFactory.Create(sheetLine.Formula, false);

                _lineCalculator.Calculate(context, sheetLine);
            }

            // Lines whose total is null, such as those that failed, are skipped, and null is
            // reported when no line has a total.
            var metricLastLine = calculationSheetCalculationModel.Lines.OrderBy(l => l.LineNumber).LastOrDefault(l => l.Total.HasValue);

            context.SetCalculatedMetricResult(metricLastLine?.Total);
        }
    }
}
