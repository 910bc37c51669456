/*
 * Defines a void unit calculation for one item result from a pool. It has the carbon factor
 * calculator's shape, except that the unit map under each ResourceType is keyed by string rather
 * than Guid.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits
{
    public interface ISpreadUnitsCalculator
    {
        void CalculateSpreadPoolUnits(
            IItemSpreadResult result,
            Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> spreadValueByResourceType,
            Func<IItemSpreadResult, IDictionary<ResourceType, IDictionary<string, decimal>>> spreadUnitsByResourceType,
            ISpreadPoolWithSpecificAllocations pool,
            SpreadCalculationType spreadType);
    }
}
