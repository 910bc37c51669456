/*
 * Persisted per-activity resource usage for a day, holding each schedule item's result by item id
 * and able to produce one summarised ResourceUsage.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate
{
    public interface IActivityResourceUsageDailyResult : IGetPersisted
    {
        Guid ActivityId { get; set; }
        IDictionary<Guid, IItemResourceUsageDailyResult> ItemResultsByItemId { get; }

        ResourceUsage GetSummarisedResourceUsage();
    }
}
