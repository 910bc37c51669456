using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate
{
    /// <summary>
    /// The resources one activity uses on one day, kept per schedule item.
    /// </summary>
    [ProtoContract(Surrogate = typeof(ActivityResourceUsageDailyResultSurrogate))]
    public class ActivityResourceUsageDailyResult : IActivityResourceUsageDailyResult, IGetPersisted
    {
        public ActivityResourceUsageDailyResult(Guid activityId)
            : this(activityId, null)
        {
        }

        public ActivityResourceUsageDailyResult(Guid activityId, IDictionary<Guid, IItemResourceUsageDailyResult> itemResultsByItemId)
        {
            ActivityId = activityId;
            ItemResultsByItemId = itemResultsByItemId ?? new Dictionary<Guid, IItemResourceUsageDailyResult>();
        }

        public Guid ActivityId { get; set; }

        public IDictionary<Guid, IItemResourceUsageDailyResult> ItemResultsByItemId { get; }

        /// <summary>
        /// The usage of all the activity's items added up, built anew on each call.
        /// </summary>
        public ResourceUsage GetSummarisedResourceUsage() =>
            new ResourceUsage(ItemResultsByItemId.Values.Select(i => i.ResourceUsage));
    }
}
