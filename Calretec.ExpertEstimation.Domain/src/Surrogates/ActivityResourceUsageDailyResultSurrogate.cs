/*
 * Converts an activity's daily resource-usage result to and from a protobuf-net contract, so it
 * can be written as protocol buffers and read back. Each direction is an implicit operator that
 * maps null to null. Every per-item entry is converted through the item surrogate's own operators
 * and keeps its item id as the key.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ActivityResourceUsageDailyResultSurrogate
    {
        [ProtoMember(1)]
        public Guid ActivityId { get; }

        [ProtoMember(2)]
        public Dictionary<Guid, ItemResourceUsageDailyResultSurrogate> ItemResultsByItemId { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. Protocol buffers write an empty map as no
        /// entries, so the default here keeps ItemResultsByItemId non-null when a message has no
        /// items.
        /// </summary>
        public ActivityResourceUsageDailyResultSurrogate()
        {
            ItemResultsByItemId = new Dictionary<Guid, ItemResourceUsageDailyResultSurrogate>();
        }

        public ActivityResourceUsageDailyResultSurrogate(Guid activityId, Dictionary<Guid, ItemResourceUsageDailyResultSurrogate> itemResultsByItemId)
        {
            ActivityId = activityId;
            ItemResultsByItemId = itemResultsByItemId;
        }

        public static implicit operator ActivityResourceUsageDailyResultSurrogate(ActivityResourceUsageDailyResult value)
        {
            // Each value is cast to the concrete item result class first, because the item
            // surrogate's conversion is defined for that class. A value of another runtime type
            // throws InvalidCastException.
            return value == null ? null : new ActivityResourceUsageDailyResultSurrogate(
                value.ActivityId,
                value.ItemResultsByItemId.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (ItemResourceUsageDailyResultSurrogate)(ItemResourceUsageDailyResult)i.Value));
        }

        public static implicit operator ActivityResourceUsageDailyResult(ActivityResourceUsageDailyResultSurrogate value)
        {
            // A null item map is read as empty. Each item is converted back and upcast to the
            // interface type the entity's dictionary holds.
            return value == null ? null : new ActivityResourceUsageDailyResult(
                value.ActivityId,
                (value.ItemResultsByItemId ?? new Dictionary<Guid, ItemResourceUsageDailyResultSurrogate>()).ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (IItemResourceUsageDailyResult)(ItemResourceUsageDailyResult)i.Value));
        }
    }
}
