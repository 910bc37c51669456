using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    /// <summary>
    /// An abstract class that executes the cost estimate line formula, converting any exeptions to <see cref="ProjectMessage"/>
    /// so as to mark lines as invalid rather than simply throwing exceptions.
    /// </summary>
    /// <remarks>
    /// THIS class and the <see cref="CostScheduleLineFormulaExecutor" /> are two of the very core classes of the
    /// system and amongst the most performance sensitive. Be extremely careful what you call here it is literally
    /// called for EVERY line in the cost estimate and cost schedule in the system when it is calculated, potentially
    /// hundreds of times a second during, for example, resource calculations, where every record in an estimate
    /// is having its calculated rates recalculated.
    /// </remarks>
    public abstract class CostEstimateLineFormulaExecutorBase<TCostEstimateLineCalculationContext>
        : ICostEstimateLineFormulaExecutor
        where TCostEstimateLineCalculationContext : CostEstimateLineCalculationContext
    {
        /// <inheritdoc />
        public ProjectMessage Execute(ICostEstimateCalculationContext costEstimateContext, 
            ICostEstimateLineCalculationResult line)
        {
            // empty formula, this line is not dealing with define assignments
            if (line.CompiledFormula == null)
            {
                return null;
            }

            try
            {
                // A formula that failed to compile becomes a project message built from its stored
                // error, and is never executed.
                if (!line.CompiledFormula.IsValid)
                {
                    return new CostEstimateLineExceptionProjectMessage(costEstimateContext.ProjectMessageSource,
                        costEstimateContext.ViewTarget, line.CompiledFormula.CalculationError.Format(),
                        line.CompiledFormula.CalculationError.InnermostExceptionMessage(),
                        costEstimateContext.ContextId, costEstimateContext.ParentCode, line.LineNumber, line.Id);
                }

                var context = BuildCostEstimateLineCalculationContext(costEstimateContext, line);

                // Maps each local define name to the line number that declares it, so references
                // can be converted to line ranges below.
                var localDefines = context.ParentContext.Variables.LocalContentVariables.GetVariables().Values
                    .OfType<LocalVariable>()
                    .ToDictionaryWithCapacity(variable => variable.Name, variable => variable.LineNumber);

                // Running the formula fills context.ReferencedLineNumbers and the line's
                // ReferencedDefines, which the steps below read.
                line.CompiledFormula.Compiled(context);
                
                // Relative summation formulas take their ranges straight from the context; other
                // formulas derive them from the defines they used.
                if (line.CompiledFormula.IsRelativeSummationFormula)
                {
                    line.CompiledFormula.SetReferencedLineNumbers(context.ReferencedLineNumbers);
                }
                else
                {
                    var referencedLineNumbers = new List<Utils.Range<int>>();

                    foreach (var referencedDefine in line.ReferencedDefines)
                    {
                        if (referencedDefine.Value.Scope == DefinedValueType.LocalDefine
                            && localDefines.TryGetValue(referencedDefine.Value.Name, out var localLineNumber))
                        {
                            var range = new Utils.Range<int>(localLineNumber, localLineNumber);
                            // Ranges the formula already references are skipped so none is
                            // recorded twice.
                            if (!line.CompiledFormula.HasExistingLineReference(range))
                            {
                                referencedLineNumbers.Add(range);
                            }
                        }

                        if (referencedDefine.Value.Scope == DefinedValueType.LineQuantityReference)
                        {
                            var match = CommonConstants.LineReferencingVariableRegex.Match(referencedDefine.Value.Name);
                            if (match.Success)
                            {
                                // Group 2 of the match is parsed as the referenced line number; a
                                // name that does not match adds nothing.
                                var lineNumber = int.Parse(match.Groups[2].Value);
                                var range = new Utils.Range<int>(lineNumber, lineNumber);
                                if (!line.CompiledFormula.HasExistingLineReference(range))
                                {
                                    referencedLineNumbers.Add(range);
                                }
                            }
                        }
                    }

                    // Referenced line numbers are set only when something was found, leaving any
                    // existing references unchanged.
                    if (referencedLineNumbers.Count > 0)
                    {
                        line.CompiledFormula.SetReferencedLineNumbers(referencedLineNumbers);
                    }
                }
            }
            // any parser/assignment based exceptions we return as project messages.
            catch (ParserException ex)
            {
                return new CostEstimateLineExceptionProjectMessage(costEstimateContext.ProjectMessageSource,
                    costEstimateContext.ViewTarget, ex.Format(), ex.InnermostExceptionMessage(),
                    costEstimateContext.ContextId, costEstimateContext.ParentCode, line.LineNumber, line.Id);
            }

            return null;
        }

        /// <summary>
        /// Build the cost estimate line calculation context
        /// </summary>
        protected abstract TCostEstimateLineCalculationContext BuildCostEstimateLineCalculationContext(
            ICostEstimateCalculationContext costEstimateContext, 
            ICostEstimateLineCalculationResult line);
    }
}
