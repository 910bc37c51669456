using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate
{
    /// <summary>
    /// The resources that one activity pays for and accrues on one day, kept per schedule item;
    /// the activity's totals are the sums over its schedule items.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenarioResourceUsagePerActivitySurrogate))]
    public class CashFlowScenarioResourceUsagePerActivity : ICashFlowScenarioResourceUsagePerActivity, IGetPersisted
    {
        public CashFlowScenarioResourceUsagePerActivity() : this(Guid.Empty)
        {
        }

        public CashFlowScenarioResourceUsagePerActivity(Guid activityId)
            : this(activityId, new Dictionary<Guid, ResourceUsage>(), new Dictionary<Guid, ResourceUsage>())
        {
        }

        public CashFlowScenarioResourceUsagePerActivity(Guid activityId,
            IDictionary<Guid, ResourceUsage> costResourceUsageByScheduleItemId,
            IDictionary<Guid, ResourceUsage> accruedResourceUsageByScheduleItemId)
        {
            ActivityId = activityId;
            CostResourceUsageByScheduleItemId = costResourceUsageByScheduleItemId ?? new Dictionary<Guid, ResourceUsage>();
            AccruedResourceUsageByScheduleItemId = accruedResourceUsageByScheduleItemId ?? new Dictionary<Guid, ResourceUsage>();
        }

        public Guid ActivityId { get; }

        /// <summary>
        /// Built anew on each read from the schedule items' usage.
        /// </summary>
        public IReadOnlyResourceUsage CostResourceUsage => new ResourceUsage(CostResourceUsageByScheduleItemId.Values);

        public IReadOnlyResourceUsage AccruedResourceUsage => new ResourceUsage(AccruedResourceUsageByScheduleItemId.Values);

        public IDictionary<Guid, ResourceUsage> CostResourceUsageByScheduleItemId { get; }

        public IDictionary<Guid, ResourceUsage> AccruedResourceUsageByScheduleItemId { get; }
    }
}
