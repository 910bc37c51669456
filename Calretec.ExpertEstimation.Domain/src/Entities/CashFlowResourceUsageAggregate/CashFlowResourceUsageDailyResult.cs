/*
 * Groups one period's resource-usage results by activity id and derives a combined usage from
 * them. The period end date is fixed at construction. SummarisedResourceUsage is recomputed on
 * every read from the activity results present at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ProtoBuf;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate
{
    [ProtoContract(Surrogate = typeof(CashFlowResourceUsageDailyResultSurrogate))]
    public class CashFlowResourceUsageDailyResult : Entity, ICashFlowResourceUsageDailyResult
    {
        /// <summary>
        /// PeriodEndDate stays default(DateTime) on this path because the property has no setter.
        /// </summary>
        public CashFlowResourceUsageDailyResult()
        {
            ActivityResultsByActivityId = new Dictionary<Guid, IActivityResourceUsageDailyResult>();
        }
        public CashFlowResourceUsageDailyResult(DateTime periodEndDate)
        {
            PeriodEndDate = periodEndDate;
            ActivityResultsByActivityId = new Dictionary<Guid, IActivityResourceUsageDailyResult>();
        }
        /// <summary>
        /// Keeps the supplied dictionary reference itself, so later changes made through either
        /// reference are visible to both.
        /// </summary>
        public CashFlowResourceUsageDailyResult(DateTime periodEndDate, IDictionary<Guid, IActivityResourceUsageDailyResult> activityResultsByActivityId)
        {
            PeriodEndDate = periodEndDate;
            ActivityResultsByActivityId = activityResultsByActivityId;
        }

        public DateTime PeriodEndDate { get; }

        public IDictionary<Guid, IActivityResourceUsageDailyResult> ActivityResultsByActivityId { get; set; }

        /// <summary>
        /// Skips activities whose item results are empty. Example: with three activities, one
        /// having no items, two summaries are passed to ResourceUsage. The dictionary has a public
        /// setter, so a null assigned there makes this read throw.
        /// </summary>
        public ResourceUsage SummarisedResourceUsage =>
            new ResourceUsage(ActivityResultsByActivityId
                .Values
                .Where(item => item.ItemResultsByItemId.Count > 0)
                .Select(i => i.GetSummarisedResourceUsage()));
    }
}
