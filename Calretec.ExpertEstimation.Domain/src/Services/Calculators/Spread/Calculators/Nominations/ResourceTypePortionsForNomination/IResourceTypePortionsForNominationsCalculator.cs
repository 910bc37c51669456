/*
 * Declares how an item's nomination is split into portions per resource type, using the per-type
 * totals from the received pool. Portions are nullable decimals, so a type may carry no portion.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypePortionsForNomination
{
    public interface IResourceTypePortionsForNominationsCalculator
    {
        IDictionary<ResourceType, decimal?> CalculateResourceTypePortionsForNomination(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context, IReadOnlyDictionary<ResourceType, decimal> receivedPoolResourceTypeTotals);
    }
}
