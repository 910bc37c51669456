using Autofac;

using JetBrains.Annotations;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;


// ReSharper disable ArrangeStaticMemberQualifier
#pragma warning disable 1591

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    /// <summary>
    /// Executes the relative schedule line formula in a <see cref="CostScheduleLineCalculationContext"/>
    /// </summary>
    /// <remarks>
    /// This class and the <see cref="CostEstimateLineFormulaExecutor" /> are two of the very core classes of the
    /// system and amongst the most performance sensitive. Be extremely careful what you call here it is literally
    /// called for EVERY line in the cost estimate and cost schedule in the system when it is calculated, potentially
    /// hundreds of times a second during, for example, resource calculations, where every record in an estimate
    /// is having its calculated rates recalculated.
    /// </remarks>
    [PublicAPI]
    public class CostScheduleLineFormulaExecutor : ICostScheduleLineFormulaExecutor
    {
        /// <summary>
        /// Schedule formulas are built from text on every call rather than being precompiled like
        /// estimate line formulas.
        /// </summary>
        private readonly IFormulaFactory<CostScheduleLineCalculationContext> _formulaFactory;

        public CostScheduleLineFormulaExecutor(IFormulaFactory<CostScheduleLineCalculationContext> formulaFactory)
        {
            _formulaFactory = formulaFactory;
        }
        
        /// <inheritdoc />
        public decimal? Execute(ICostScheduleCalculationContext costScheduleContext, ICostScheduleLineCalculationResult line)
        {
            // A blank formula yields null, the same result as an invalid or failing formula, so
            // callers cannot distinguish these cases.
            if (costScheduleContext.Formula.IsNullOrWhiteSpace())
            {
                return null;
            }

            // The compiled formula is stored on the line even when it is invalid.
            line.CompiledFormula = _formulaFactory.Create(costScheduleContext.Formula, false);

            if (line.CompiledFormula is {IsValid: true})
            {
                try
                {
                    var calculationContext = new CostScheduleLineCalculationContext(costScheduleContext, line);

                    line.CompiledFormula.Compiled(calculationContext);

                    return calculationContext.Result;
                }
                catch (ParserException)
                {
                    return null;
                }
            }

            return null;
        }
    }
}
