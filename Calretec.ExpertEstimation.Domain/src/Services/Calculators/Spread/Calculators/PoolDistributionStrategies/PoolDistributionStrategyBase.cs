/*
 * Common contract for pool distribution strategies: a test for whether a strategy applies to an
 * item, the pool type it serves, and an Execute step that records that item's pool share.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies
{
    public abstract class PoolDistributionStrategyBase : IPoolDistributionStrategy
    {
        /// <summary>
        /// Callers are expected to run Execute only on a strategy whose test returned true.
        /// </summary>
        public abstract bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);
        public abstract Enumerations.SpreadPoolType PoolType { get; }
        public abstract void Execute(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext);
    }
}
