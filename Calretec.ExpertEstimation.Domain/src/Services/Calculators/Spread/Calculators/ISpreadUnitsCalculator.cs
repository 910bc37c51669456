/*
 * Declares the calculation of spread pool units for one item result. Two delegates let a single
 * method serve different spread components: the caller chooses which per-resource-type value map
 * and which per-resource-type unit map of the result are used. The pool supplies specific
 * allocations, and spreadType selects the kind of spread.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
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
