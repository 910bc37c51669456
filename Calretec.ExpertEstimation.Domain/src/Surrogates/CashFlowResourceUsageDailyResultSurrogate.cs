/*
 * Converts a daily cash-flow resource usage result to and from a protobuf-serialisable form. That
 * form holds the result's id, period end date and per-activity results keyed by activity id. Each
 * implicit operator maps null to null. Otherwise it builds a new dictionary with the same keys and
 * converts every activity result between its domain class and its surrogate.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowResourceUsageDailyResultSurrogate 
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public DateTime PeriodEndDate { get; }
        [ProtoMember(3)]
        public Dictionary<Guid,ActivityResourceUsageDailyResultSurrogate> ActivityResultsByActivityId { get; }
        
        // required for serialisation
        public CashFlowResourceUsageDailyResultSurrogate()
        {
            // Starts empty so that converting back can enumerate the activity results when none
            // were set.
            this.ActivityResultsByActivityId = new  Dictionary<Guid, ActivityResourceUsageDailyResultSurrogate>();
        }

        public CashFlowResourceUsageDailyResultSurrogate(Guid id, DateTime periodEndDate, Dictionary<Guid,ActivityResourceUsageDailyResultSurrogate> activityResultsByActivityId)
        {
            Id = id;
            PeriodEndDate = periodEndDate;
            ActivityResultsByActivityId = activityResultsByActivityId;
        }
        
        public static implicit operator CashFlowResourceUsageDailyResultSurrogate(CashFlowResourceUsageDailyResult value)
        {
            if(value != null)
            {
                // Each value is cast to ActivityResourceUsageDailyResult first, so that the
                // conversion from that class to ActivityResourceUsageDailyResultSurrogate can
                // apply.
                return new CashFlowResourceUsageDailyResultSurrogate(
                    value.Id,
                    value.PeriodEndDate,
                    value.ActivityResultsByActivityId.ToDictionaryWithCapacity(
                        i  => i.Key,
                        i  => (ActivityResourceUsageDailyResultSurrogate)(ActivityResourceUsageDailyResult) i.Value));
            }
            else
            {
                return null;
            }
        }
        
        public static implicit operator CashFlowResourceUsageDailyResult(CashFlowResourceUsageDailyResultSurrogate value)
        {
            if(value != null)
            {
                // The domain constructor takes no id, so Id is set afterwards in an object
                // initializer to keep the same identity across the round trip. C# permits no
                // user-defined conversion to an interface. Each surrogate is therefore converted
                // to the concrete class, and that result is then upcast to
                // IActivityResourceUsageDailyResult.
                return new CashFlowResourceUsageDailyResult(
                    value.PeriodEndDate,
                    value.ActivityResultsByActivityId.ToDictionaryWithCapacity(
                        i => i.Key,
                        i  => (IActivityResourceUsageDailyResult)(ActivityResourceUsageDailyResult)i.Value)){Id = value.Id};
            }
            else
            {
                return null;
            }
        }
    }
}
