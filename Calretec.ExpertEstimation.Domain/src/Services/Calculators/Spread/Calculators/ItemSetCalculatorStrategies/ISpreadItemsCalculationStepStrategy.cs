/*
 * Declares one spread item calculation step, identified by its CalculationStep value and run
 * through Execute against the shared context.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemSetCalculatorStrategies
{
    public interface ISpreadItemsCalculationStepStrategy
    {
        void Execute(ISpreadCalculatorContext context);

        SpreadItemCalculationStep CalculationStep { get; }
    }
}
