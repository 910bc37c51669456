/*
 * Runs a line's compiled formula against a calculation context built for that line. Problems come
 * back as a project message rather than as a thrown exception, and null means success or nothing
 * to run.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.Metrics;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    /// <summary>
    /// Executes the retrieved formula.
    /// </summary>
    public class MetricCalculationSheetLineFormulaExecutor : IMetricCalculationSheetLineFormulaExecutor
    {
        public ProjectMessage Execute(IMetricCalculationSheetCalculationContext sheetContext, IMetricCalculationSheetLineCalculationModel lineResult)
        {
            // A line without a compiled formula is treated as nothing to do, not as an error.
            if (lineResult.CompiledFormula == null)
            {
                return null;
            }

            try
            {
                // An invalid compiled formula reports its stored calculation error and is not run.
                if (!lineResult.CompiledFormula.IsValid)
                {
                    return new MetricsLineExceptionProjectMessage(sheetContext.ProjectMessageSource, lineResult.CompiledFormula.CalculationError, sheetContext.ContextId, lineResult.Id, sheetContext.ParentCode, lineResult.LineNumber);
                }

                var calculationContext = new MetricCalculationSheetLineCalculationContext(sheetContext, lineResult);

                lineResult.CompiledFormula.Compiled(calculationContext);

                // For relative summation formulas, the line numbers the run recorded in the
                // calculation context are stored on the compiled formula.
                if (lineResult.CompiledFormula.IsRelativeSummationFormula)
                {
                    lineResult.CompiledFormula.SetReferencedLineNumbers(calculationContext.ReferencedLineNumbers);
                }
            }
            catch (ParserException pe)
            {
                return new MetricsLineExceptionProjectMessage(sheetContext.ProjectMessageSource, pe, sheetContext.ContextId, lineResult.Id, sheetContext.ParentCode, lineResult.LineNumber);
            }
            
            return null;
        }
    }
}
