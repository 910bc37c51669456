/*
 * Persisted cost and accrued resource usage for one activity, both as read-only totals and broken
 * down by schedule item id.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate
{
    public interface ICashFlowScenarioResourceUsagePerActivity : IGetPersisted
    {
        Guid ActivityId { get; }
        IReadOnlyResourceUsage CostResourceUsage { get; }
        IReadOnlyResourceUsage AccruedResourceUsage { get; }
        IDictionary<Guid, ResourceUsage> CostResourceUsageByScheduleItemId { get; }
        IDictionary<Guid, ResourceUsage> AccruedResourceUsageByScheduleItemId { get; }
    }
}
