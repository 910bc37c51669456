/*
 * Carries the formula, variables and line formula executor shared by a cost schedule calculation.
 * Formula and variables are fixed at construction, while the executor can be replaced through its
 * setter.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using Calculators;
    using ExpressionLanguage.Functions;

    public class CostScheduleCalculationContext : ICostScheduleCalculationContext
    {
        public CostScheduleCalculationContext(string formula, Variables variables, ICostScheduleLineFormulaExecutor lineFormulaExecutor)
        {
            this.Formula = formula;
            this.Variables = variables;
            this.LineFormulaExecutor = lineFormulaExecutor;
        }

        public string Formula { get; private set; }

        public Variables Variables { get; private set; }

        public ICostScheduleLineFormulaExecutor LineFormulaExecutor { get; set; }
    }
}
