using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    /// <summary>
    /// Builds formulas for one context type. Contravariance lets a factory for a base context serve
    /// a derived one.
    /// </summary>
    public interface IFormulaFactory<in T> : IPurgeCacheItems where T : ICalculationContext
    {
        /// <summary>
        /// Parses the given formula, returning the result of the parsing 
        /// </summary>
        /// <param name="text">The text to parse</param>
        /// <param name="skipCache">When true, ignores any previously parsed results and always causes a parse operation</param>
        /// <returns></returns>
        IFormula<T> Create(string text, bool skipCache = false);
    }
}
