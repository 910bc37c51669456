/*
 * Runs a line's compiled formula and reports failures as a returned ProjectMessage rather than an
 * exception. It returns null when the line has no formula or the run succeeds. An invalid compiled
 * formula and a ParserException both become a TakeOffLineExceptionProjectMessage. Any other
 * exception propagates to the caller.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Exceptions;

using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.TakeOff;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class TakeOffLineFormulaExecutor : ITakeOffLineFormulaExecutor
    {
        public ProjectMessage Execute(ITakeOffCalculationContext takeOffContext, ITakeOffLineCalculationResult line)
        {
            if (line.CompiledFormula == null)
            {
                return null;
            }

            try
            {
                if(!line.CompiledFormula.IsValid)
                {
                    // The formula is not run; the error captured at compile time is reported
                    // together with the takeoff set name.
                    return new TakeOffLineExceptionProjectMessage(takeOffContext.ProjectMessageSource,
                        line.CompiledFormula.CalculationError,
                        takeOffContext.ContextId,
                        takeOffContext.TakeoffSetName,
                        line.LineNumber,
                        line.Id);
                }

                // The formula runs against a context built around both the takeoff context and
                // this line, and it records the line numbers it refers to as it runs.
                var calcContext = new TakeOffLineCalculationContext(takeOffContext, line);
                line.CompiledFormula.Compiled(calcContext);
                if (line.CompiledFormula.IsRelativeSummationFormula)
                {
                    // This must follow the run, because ReferencedLineNumbers is only filled in
                    // while the formula executes.
                    line.CompiledFormula.SetReferencedLineNumbers(calcContext.ReferencedLineNumbers);
                }
            }
            catch (ParserException e)
            {
                return new TakeOffLineExceptionProjectMessage(takeOffContext.ProjectMessageSource,
                    e,
                    takeOffContext.ContextId,
                    "",
                    line.LineNumber,
                    line.Id);
            }
            return null;
        }
    }
}
