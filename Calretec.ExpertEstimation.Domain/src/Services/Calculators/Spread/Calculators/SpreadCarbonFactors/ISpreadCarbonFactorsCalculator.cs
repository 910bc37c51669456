/*
 * Defines a void carbon factor calculation for one item result from a pool. The two delegates
 * select which of the result's per-ResourceType value and carbon-factor maps are used. spreadType
 * selects the kind of spread.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors
{
    public interface ISpreadCarbonFactorsCalculator
    {
        void CalculateSpreadPoolCarbonFactors(
            IItemSpreadResult result,
            Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> spreadValueByResourceType,
            Func<IItemSpreadResult, IDictionary<ResourceType, IDictionary<Guid, decimal>>> spreadCarbonFactorsByResourceType,
            ISpreadPoolWithSpecificAllocations pool,
            SpreadCalculationType spreadType);
    }
}
