/*
 * Compares two formulas by content rather than identity, treating them as equivalent when their
 * text and validity flag both match.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;

namespace Calretec.ExpertEstimation.Client.Extensions
{
    public static class FormulaExtensions
    {
        public static bool IsEquivalentTo<T>(this IFormula<T> formula1, IFormula<T> formula2)
            where T : ICalculationContext
        {
            // This covers the same instance and two nulls. After it, a single null means the
            // formulas are not equivalent.
            if (ReferenceEquals(formula1, formula2))
            {
                return true;
            }

            if (formula1 == null || formula2 == null)
            {
                return false;
            }

            return formula1.Text == formula2.Text && formula1.IsValid == formula2.IsValid;
        }
    }
}
