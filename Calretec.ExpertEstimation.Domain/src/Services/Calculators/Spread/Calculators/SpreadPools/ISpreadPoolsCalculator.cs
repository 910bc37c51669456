/*
 * Defines one void operation that generates spread pools on the shared context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools
{
    public interface ISpreadPoolsCalculator
    {
        void GenerateSpreadPools(ISpreadCalculatorContext context);
    }
}
