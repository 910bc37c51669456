/*
 * Declares one void step that computes heading totals from the spread calculator context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.HeadingValue
{
    public interface ISpreadCalculatorHeadingValueGenerator
    {
        void CalculateHeadingTotals(ISpreadCalculatorContext context);
    }
}
