/*
 * Defines one operation that acts on a single spread item's calculator context and returns
 * nothing.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolSpreadValueAssignmentStrategies
{
    public interface IPoolSpreadValueAssignmentStrategy
    {
        void Execute(ISpreadItemCalculatorContext itemContext);
    }
}
