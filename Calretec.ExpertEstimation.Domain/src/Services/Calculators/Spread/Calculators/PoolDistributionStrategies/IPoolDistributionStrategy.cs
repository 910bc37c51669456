/*
 * Declares a pool distribution strategy tied to one SpreadPoolType. UseThisStrategy decides
 * whether it applies to an item in a context, and Execute distributes the pool for that item.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies
{
    public interface IPoolDistributionStrategy
    {
        bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);

        SpreadPoolType PoolType { get; }

        void Execute(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);
    }
}
