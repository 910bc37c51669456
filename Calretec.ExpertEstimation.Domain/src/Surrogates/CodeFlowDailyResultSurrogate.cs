/*
 * Carries one period's code flow result for a code and schedule item across protobuf
 * serialization. It holds the period's end date, its number, the two ids, per-resource-type
 * results, income and claim income. Both operators copy the scalars and build a new list,
 * converting each resource type result through
 * CodeFlowScheduleItemResourceTypeDailyResultSurrogate. Null converts to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeFlowDailyResultSurrogate
    {
        /// <summary>
        /// Tags 1 to 7 fix the wire layout; the scalar members 1 to 4, 6 and 7 are copied unchanged
        /// in both directions.
        /// </summary>
        [ProtoMember(1)] public DateTime PeriodEndDate { get; }
        [ProtoMember(2)] public int PeriodNumber { get; }
        [ProtoMember(3)] public Guid CodeId { get; }
        [ProtoMember(4)] public Guid ScheduleItemId { get; }

        /// <summary>
        /// Despite its name this is a list, not a dictionary keyed by resource type; nothing here
        /// stops two entries from sharing a ResourceType.
        /// </summary>
        [ProtoMember(5)]
        public List<CodeFlowScheduleItemResourceTypeDailyResultSurrogate> ResourceTypeDailyResultByResourceType { get; }

        [ProtoMember(6)] public decimal Income { get; }
        [ProtoMember(7)] public decimal ClaimIncome { get; }

        /// <summary>
        /// Only the list is created; PeriodEndDate stays DateTime.MinValue, PeriodNumber and both
        /// amounts stay 0, and the ids stay Guid.Empty.
        /// </summary>
        public CodeFlowDailyResultSurrogate()
        {
            ResourceTypeDailyResultByResourceType = new List<CodeFlowScheduleItemResourceTypeDailyResultSurrogate>();
        }

        /// <summary>
        /// Stores the list reference as given, with no copy or null check.
        /// </summary>
        public CodeFlowDailyResultSurrogate(
            DateTime periodEndDate,
            int periodNumber,
            Guid codeId,
            Guid scheduleItemId,
            List<CodeFlowScheduleItemResourceTypeDailyResultSurrogate> resourceTypeDailyResultByResourceType,
            decimal income,
            decimal claimIncome
        )
        {
            PeriodEndDate = periodEndDate;
            PeriodNumber = periodNumber;
            CodeId = codeId;
            ScheduleItemId = scheduleItemId;
            ResourceTypeDailyResultByResourceType = resourceTypeDailyResultByResourceType;
            Income = income;
            ClaimIncome = claimIncome;
        }

        /// <summary>
        /// Each resource type entry is cast to the concrete
        /// CodeFlowScheduleItemResourceTypeDailyResult before it is converted, so an entry of
        /// another implementation throws InvalidCastException, and a null collection makes Select
        /// throw ArgumentNullException.
        /// </summary>
        public static implicit operator CodeFlowDailyResultSurrogate(
            CodeFlowDailyResult value
        )
        {
            if (value is null)
            {
                return null;
            }

            return new CodeFlowDailyResultSurrogate(
                                                     value.PeriodEndDate,
                                                     value.PeriodNumber,
                                                     value.CodeId,
                                                     value.ScheduleItemId,
                                                     value.ResourceTypeDailyResultByResourceType
                                                          .Select(i => (CodeFlowScheduleItemResourceTypeDailyResultSurrogate)(CodeFlowScheduleItemResourceTypeDailyResult)i)
                                                          .ToList(),
                                                     value.Income,
                                                     value.ClaimIncome);
        }


        /// <summary>
        /// Converts each entry back and builds a new list typed as the interface the entity
        /// constructor takes. Income and ClaimIncome go back unchanged.
        /// </summary>
        public static implicit operator CodeFlowDailyResult(
            CodeFlowDailyResultSurrogate value
        )
        {
            if (value is null)
            {
                return null;
            }

            return new CodeFlowDailyResult(
                                            value.PeriodEndDate,
                                            value.PeriodNumber,
                                            value.CodeId,
                                            value.ScheduleItemId,
                                            value.ResourceTypeDailyResultByResourceType
                                                 .Select(i => (CodeFlowScheduleItemResourceTypeDailyResult)i)
                                                 .ToList<ICodeFlowScheduleItemResourceTypeDailyResult>(),
                                            value.Income,
                                            value.ClaimIncome);
        }
    }
}
