/*
 * Runs a line's compiled formula against a per-line context and turns failures into a project
 * message rather than an exception. A null return means success, or that there was nothing to run.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.ResourceCalculationSheet;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class ResourceCalculationSheetLineFormulaExecutor : IResourceCalculationSheetLineFormulaExecutor
    {
        public ProjectMessage Execute(IResourceCalculationSheetCalculationContext sheetContext, IResourceCalculationSheetLineCalculationResult lineResult)
        {
            // A line without a formula counts as success, which leaves its Total null for the
            // caller.
            if (lineResult.CompiledFormula == null)
            {
                return null;
            }
            try
            {
                // A formula that failed to compile is never executed; its stored error becomes the
                // message.
                if (!lineResult.CompiledFormula.IsValid)
                {
                    return new ResourceCalculationTemplateLineExceptionProjectMessage(lineResult.CompiledFormula.CalculationError, sheetContext.TemplateId, sheetContext.ParentCode, lineResult.LineNumber, lineResult.Id);
                }

                var lineContext = new ResourceCalculationSheetLineCalculationContext(sheetContext, lineResult);
                lineResult.CompiledFormula.Compiled(lineContext);
                // Relative summation formulas keep the line numbers the context resolved during
                // this run.
                if (lineResult.CompiledFormula.IsRelativeSummationFormula)
                {
                    lineResult.CompiledFormula.SetReferencedLineNumbers(lineContext.ReferencedLineNumbers);
                }
            }
            catch (ParserException ex)
            {
                return new ResourceCalculationTemplateLineExceptionProjectMessage(ex, sheetContext.TemplateId, sheetContext.ParentCode, lineResult.LineNumber, lineResult.Id);
            }
            return null;
        }
    }
}
