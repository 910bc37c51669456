/*
 * Declares two ways to allocate a nominated amount onto a spread result, one based on resource
 * types and one based on item value. Both take the same arguments: the context, the item, the
 * result, the direct and nominated totals, and the item's resource usage.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public interface ISpreadNominationCalculator
    {
        void AllocateNominationBasedOnResourceTypes(SpreadCalculatorContext context, ISpreadItem item, IItemSpreadResult result, decimal directTotal, decimal nominatedTotal, ResourceUsage itemResourceUsage);
        void AllocateNominationBasedOnItemValue(SpreadCalculatorContext context, ISpreadItem item, IItemSpreadResult result, decimal directTotal, decimal nominatedTotal, ResourceUsage itemResourceUsage);
    }
}
