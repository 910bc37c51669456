/*
 * Runs one sheet line through the context's formula executor and records any failure both on the
 * line and in the context's project messages. Exceptions are caught, so one bad line does not stop
 * the rest of the sheet.
 */
using System;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;
using Calretec.ExpertEstimation.ProjectMessageTypes.Metrics;

using Serilog;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    /// <summary>
    /// Calculator of metric sheets.
    /// </summary>
    public class MetricCalculationSheetLineCalculator : IMetricCalculationSheetLineCalculator
    {
        public void Calculate(IMetricCalculationSheetCalculationContext sheetContext, IMetricCalculationSheetLineCalculationModel line)
        {
            try
            {
                // The total is cleared first, so a line that fails or throws keeps no total from
                // an earlier run.
                line.Total = null;

                var messageLine = sheetContext.LineFormulaExecutor.Execute(sheetContext, line);
                
                if (messageLine != null)
                {
                    line.Total = null;
                    // A returned message signals failure, and its details become the line's
                    // formula error.
                    line.FormulaError = messageLine.Details;

                    sheetContext.ProjectMessages.Add(messageLine);
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are logged at debug level and become a project message.
                // FormulaError is not set on this path, and the total stays null.
                Log.Debug(ex, "[MetricCalculationSheetLineCalculator][Calculate] error when calculating line {lineNumber} for {formula} parent code {parentCode}", line.LineNumber, line.Formula, sheetContext.ParentCode);
                sheetContext.ProjectMessages.Add(new MetricsLineExceptionProjectMessage(sheetContext.ProjectMessageSource, ex, sheetContext.ContextId, line.Id, sheetContext.ParentCode, line.LineNumber));
            }
        }
    }
}
