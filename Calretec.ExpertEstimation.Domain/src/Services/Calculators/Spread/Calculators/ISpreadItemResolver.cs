/*
 * Declares two lookups over a SpreadCalculatorContext. Each returns, keyed by item Guid, a map
 * from resource type to a nullable decimal margin: one for extra margins and one for override
 * margins.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public interface ISpreadItemResolver
    {
        /// <summary>
        /// These return shapes match the two dictionary parameters of
        /// ISpreadPoolsCalculator.GenerateSpreadPools.
        /// </summary>
        IDictionary<Guid, Dictionary<Enums.ResourceType, decimal?>> ResolveItemsWithExtraMargin(SpreadCalculatorContext context);
        IDictionary<Guid, Dictionary<Enums.ResourceType, decimal?>> ResolveItemsWithOverrideMargin(SpreadCalculatorContext context);
    }
}
