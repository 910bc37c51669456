/*
 * Defines one void operation that calculates summation totals on the shared spread context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SummationFormula
{
    public interface ISpreadCalculatorSummationFormulaValueGenerator
    {
        void CalculateSummationTotals(ISpreadCalculatorContext context);
    }
}
