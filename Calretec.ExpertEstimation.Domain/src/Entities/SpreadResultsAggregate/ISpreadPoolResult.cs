/*
 * Amounts one spread pool allocates to an item, split per resource type into regular spread and
 * specific allocation; specific allocations are also kept by source id.
 */
using System;
using System.Collections.Generic;
using LiteDB;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    public interface ISpreadPoolResult : IGetPersisted
    {
        // allocated amounts
        IDictionary<ResourceType, decimal> RegularSpreadValue { get; set; }
        IDictionary<ResourceType, decimal> SpecificAllocationValue { get; set; }
        /// <summary>
        /// This property and TotalValue have no setters, so callers read them but never assign
        /// them.
        /// </summary>
        IDictionary<ResourceType, decimal> TotalValuePerResourceType { get; }

        IDictionary<Guid, IDictionary<ResourceType, decimal?>> SpecificAllocationValueBySourceId { get; set; }
        decimal TotalValue { get; }
    }
}
