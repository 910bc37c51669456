using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate
{
    /// <summary>
    /// The resources one schedule item uses on one day of an activity.
    /// </summary>
    [ProtoContract(Surrogate = typeof(ItemResourceUsageDailyResultSurrogate))]
    public class ItemResourceUsageDailyResult : IItemResourceUsageDailyResult, IGetPersisted
    {
        public ItemResourceUsageDailyResult(Guid scheduleItemId)
            : this(scheduleItemId, new ResourceUsage())
        {
        }

        /// <summary>
        /// A null usage is kept as an empty one, so callers can add to it at once.
        /// </summary>
        public ItemResourceUsageDailyResult(Guid scheduleItemId, ResourceUsage resourceUsage)
        {
            ScheduleItemId = scheduleItemId;
            ResourceUsage = resourceUsage ?? new ResourceUsage();
        }

        public Guid ScheduleItemId { get; set; }

        public ResourceUsage ResourceUsage { get; }
    }
}
