/*
 * Converts a single escalation item result to and from a protobuf-net contract that holds the
 * item's id and its escalated resource values, with null turning into null in both directions.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class EscalationItemResultSurrogate
    {
        [ProtoMember(1)]
        public Guid ScheduleItemId { get; }
        [ProtoMember(2)]
        public EscalatedResourceValueSurrogate ResourceEscalationValues { get; }
        /// <summary>
        /// Leaves ScheduleItemId as Guid.Empty and ResourceEscalationValues as null.
        /// </summary>
        public EscalationItemResultSurrogate()
        {
        }
        public EscalationItemResultSurrogate(Guid scheduleItemId, EscalatedResourceValueSurrogate resourceEscalationValues)
        {
            ScheduleItemId = scheduleItemId;
            ResourceEscalationValues = resourceEscalationValues;
        }

        public static implicit operator EscalationItemResultSurrogate(EscalationItemResult value)
        {
            if (value != null)
            {
                // The domain Id becomes ScheduleItemId, and the resource values are handed to the
                // EscalatedResourceValueSurrogate parameter.
                return new EscalationItemResultSurrogate(value.Id, value.ResourceEscalationValues);
            }
            return null;
        }

        public static implicit operator EscalationItemResult(EscalationItemResultSurrogate value)
        {
            if (value != null)
            {
                return new EscalationItemResult(value.ScheduleItemId, value.ResourceEscalationValues);
            }
            return null;
        }
    }
}
