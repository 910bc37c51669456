/*
 * Defines one operation that takes both an item-level and a calculation-level spread context and
 * returns nothing.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies
{
    public interface IPoolValueRemovalStrategy
    {
        void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);
    }
}
