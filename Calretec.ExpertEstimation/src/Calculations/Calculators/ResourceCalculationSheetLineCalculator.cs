using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes.ResourceCalculationSheet;
using Serilog;
using System;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class ResourceCalculationSheetLineCalculator : IResourceCalculationSheetLineCalculator
    {
        public void Calculate(IResourceCalculationSheetCalculationContext sheetContext, IResourceCalculationSheetLine line, IResourceCalculationSheetLineCalculationResult lineResult)
        {
            try
            {
                // Resetting first keeps stale formula results or totals from a previous run out of
                // this one.
                ResetResult(lineResult, line);
                //Clear message
                sheetContext.ProjectMessages.Remove(
                    pm => pm.EntityId == sheetContext.TemplateId
                            && pm.EntityName == sheetContext.ParentCode
                            && pm.CostEstimateLineNumber == lineResult.LineNumber);
                // The first line never executes its formula, and its own value is overwritten by
                // the base rate.
                if (line.LineNumber == 1)
                {
                    //first line set the base rate onto the result
                    lineResult.Value = sheetContext.BaseRate;
                    lineResult.Total = sheetContext.BaseRate;
                    return;
                }

                var formulaResultMsg = sheetContext.LineFormulaExecutor.Execute(sheetContext, lineResult);
                // A non-null message means the formula failed, so the total stays null and the
                // error is both stored on the line and reported.
                if (formulaResultMsg != null)
                {
                    //Error message
                    lineResult.FormulaResult
                        = lineResult.Total
                        = null;
                    lineResult.FormulaError = formulaResultMsg.Details;
                    sheetContext.ProjectMessages.Add(formulaResultMsg);
                    return;
                }
                else
                {
                    // Total holds whatever the formula execution left in it, or null if it left
                    // nothing, and is copied before being overwritten below.
                    lineResult.FormulaResult = lineResult.Total;
                    if (line.Value == null && lineResult.Total == null)
                    {
                        lineResult.Total = 0.0m;
                        return;
                    }
                    // A missing side counts as 1, so value 3 with formula 2.5 gives 7.5, and no
                    // value with formula 2.5 gives 2.5.
                    var lineValue = line.Value ?? 1.0m;
                    var resultFormulaValue = lineResult.Total ?? 1.0m;
                    lineResult.Total = lineValue * resultFormulaValue;
                }
            }
            catch (Exception ex)
            {
                // Catching here means one failing line does not stop the sheet loop in the caller;
                // the result keeps whatever state it had reached.
                Log.Debug(ex, "[ResourceCalculationSheetLineCalculator][Calculate] error when calculating line {lineNumber} for {formula} parent code {parentCode}", line.LineNumber, line.Formula, sheetContext.ParentCode);
                sheetContext.ProjectMessages.Add(new ResourceCalculationTemplateLineExceptionProjectMessage(ex, sheetContext.TemplateId, sheetContext.ParentCode, lineResult.LineNumber, lineResult.Id));
            }
        }

        private void ResetResult(IResourceCalculationSheetLineCalculationResult lineResult, IResourceCalculationSheetLine line)
        {
            lineResult.Value = line.Value;
            lineResult.FormulaResult = null;
            lineResult.Total = null;
        }
    }
}
