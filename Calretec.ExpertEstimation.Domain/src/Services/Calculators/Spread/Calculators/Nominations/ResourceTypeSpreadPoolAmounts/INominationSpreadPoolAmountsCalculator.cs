/*
 * Declares how nominated amounts are placed into pools in one of two ways. One uses per-type
 * portions and per-type nomination values, the other a single available total. Both return
 * nothing.
 */
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts
{
    public interface INominationSpreadPoolAmountsCalculator
    {
        void AllocatePoolValuesPerResourceType(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context, IDictionary<ResourceType, decimal?> resourceTypePortions, IReadOnlyDictionary<ResourceType, decimal> valueForNominationPerResourceType);

        void AllocatePoolValues(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context, decimal availableNominationTotal);
    }
}
