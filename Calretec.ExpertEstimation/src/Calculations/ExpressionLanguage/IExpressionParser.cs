using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    /// <summary>
    /// Parser tied to one context type. Parse results are cached, and the cache can be purged.
    /// </summary>
    public interface IExpressionParser<T> : IPurgeCacheItems where T : ICalculationContext
    {
        /// <summary>
        /// Parses the given text and returns the resulting AST.
        /// </summary>
        /// <param name="text">The expression text to parse</param>
        /// <param name="skipCache">If true, existing cached parse result will be ignored and will be reparsed / added to cache</param>
        /// <returns>An AST for the given expression text</returns>
        AstRoot<T> ParseExpression(string text, bool skipCache = false);
    }
}
