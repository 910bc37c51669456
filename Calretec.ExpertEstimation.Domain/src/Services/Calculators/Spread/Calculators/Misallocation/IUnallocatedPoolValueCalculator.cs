/*
 * Declares one void step that computes unallocated pool values from the spread context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Misallocation
{
    public interface IUnallocatedPoolValueCalculator
    {
        void Calculate(ISpreadCalculatorContext context);
    }
}
