/*
 * Reports whether formula text is valid by building it through the injected formula factory,
 * passing false as the second argument, and reading the IsValid flag of the result.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;

namespace Calretec.ExpertEstimation.Calculations
{
    public class FormulaValidator<T> : IFormulaValidator<T> where T : ICalculationContext
    {
        private readonly IFormulaFactory<T> _formulaFactory;
        
        public FormulaValidator(IFormulaFactory<T> formulaFactory)
        {
            _formulaFactory = formulaFactory;
        }

        public bool IsValid(string formula)
        {
            return _formulaFactory.Create(formula, false).IsValid;
        }
    }
}
