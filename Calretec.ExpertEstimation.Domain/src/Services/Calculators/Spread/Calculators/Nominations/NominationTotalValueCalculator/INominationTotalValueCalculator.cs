/*
 * Declares how the value used for nomination is worked out for one item. It comes either as a
 * single decimal or as a read-only map split by resource type. Both forms take the item context
 * and the shared spread context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationTotalValueCalculator
{
    public interface INominationTotalValueCalculator
    {
        IReadOnlyDictionary<ResourceType, decimal> CalculateTotalValueUsedForNominationPerResType(
            ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);
        decimal CalculateTotalValueUsedForNomination(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);

    }
}
