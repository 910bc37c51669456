/*
 * Declares the entry point that takes a spread calculator context and returns the project spread
 * result.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public interface ISpreadCalculator
    {
        ProjectSpreadResult Calculate(SpreadCalculatorContext context);
    }
}
