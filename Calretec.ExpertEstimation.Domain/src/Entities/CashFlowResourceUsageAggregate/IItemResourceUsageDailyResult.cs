/*
 * Persisted resource usage for one schedule item, the level held beneath each activity's daily
 * result.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate
{
    public interface IItemResourceUsageDailyResult : IGetPersisted
    {
        Guid ScheduleItemId { get; set; }
        ResourceUsage ResourceUsage { get; }
    }
}
