/*
 * Margin spread pool result: it has the same regular, specific and total values as a plain pool
 * result, plus four nullable allocated margin maps per resource type. It does not derive from
 * ISpreadPoolResult, so code that handles both kinds must treat them separately.
 */
using System;
using System.Collections.Generic;
using LiteDB;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    public interface IMarginSpreadPoolResult : IGetPersisted
    {
        IDictionary<ResourceType, decimal?> AllocatedMargin { get; set; }
        IDictionary<ResourceType, decimal?> AllocatedMarginFromResourcesWithSellRates { get; set; }
        IDictionary<ResourceType, decimal?> AllocatedSpecificOverrideMargin { get; set; }
        IDictionary<ResourceType, decimal?> AllocatedSpecificExtraMargin { get; set; }

        IDictionary<ResourceType, decimal> RegularSpreadValue { get; set; }
        IDictionary<ResourceType, decimal> SpecificAllocationValue { get; set; }
        /// <summary>
        /// Read-only, unlike the two maps above, so callers cannot assign it; it comes from the
        /// implementing type.
        /// </summary>
        IDictionary<ResourceType, decimal> TotalValuePerResourceType { get; }

        IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificAllocationValueBySourceId { get; set; }
        decimal TotalValue { get; }
    }
}
