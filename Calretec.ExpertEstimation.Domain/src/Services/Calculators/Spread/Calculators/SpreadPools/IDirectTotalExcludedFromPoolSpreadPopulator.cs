/*
 * Defines one void operation taking a direct cost spread pool, whose excluded-from sub-pool
 * properties are settable.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools
{
    public interface IDirectTotalExcludedFromPoolSpreadPopulator
    {
        void PopulateDirectTotalExcludedFromPools(ISpreadCalculatorContext context, IDirectCostSpreadPool direct);
    }
}
