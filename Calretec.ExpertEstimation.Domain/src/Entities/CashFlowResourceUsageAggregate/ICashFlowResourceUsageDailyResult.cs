/*
 * Shard for one period, identified by its end date, that holds per-activity usage results by
 * activity id and a summarised ResourceUsage.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate
{
    public interface ICashFlowResourceUsageDailyResult : IShard
    {
        DateTime PeriodEndDate { get; }
        IDictionary<Guid, IActivityResourceUsageDailyResult> ActivityResultsByActivityId { get; set; }
        ResourceUsage SummarisedResourceUsage { get; }
    }
}
