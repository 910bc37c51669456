/*
 * Declares the pool-building step of the spread calculation, which extends
 * ICalculateSpreadComponents. GenerateSpreadPools takes extra and override margin maps keyed by
 * item id, the same shapes that ISpreadItemResolver returns. DistributeNonSpreadableResourceTypes
 * works on the context alone.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public interface ISpreadPoolsCalculator : ICalculateSpreadComponents
    {
        void GenerateSpreadPools(SpreadCalculatorContext context, IDictionary<Guid, Dictionary<ResourceType, decimal?>> extraMarginByItemId,
            IDictionary<Guid, Dictionary<ResourceType, decimal?>> overrideMarginByItemId);

        void DistributeNonSpreadableResourceTypes(SpreadCalculatorContext context);
    }
}
