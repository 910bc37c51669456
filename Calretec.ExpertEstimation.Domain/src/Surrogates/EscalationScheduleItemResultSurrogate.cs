/*
 * Converts an escalation schedule item result to and from a protobuf-net contract. The contract
 * holds the item id, the cost-estimate and item-total escalated resource values, and a summation
 * flag. Both implicit operators return null for a null input and otherwise copy the four values
 * across, with the domain Id stored as ScheduleItemId.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class EscalationScheduleItemResultSurrogate
    {
        [ProtoMember(1)]
        public Guid ScheduleItemId { get; }
        [ProtoMember(2)]
        public EscalatedResourceValueSurrogate CostEstimateResourceEscalationValues { get; }
        [ProtoMember(3)]
        public EscalatedResourceValueSurrogate ItemTotalResourceEscalationValues { get; }
        [ProtoMember(4)]
        public bool IsSummation { get; }

        /// <summary>
        /// Leaves both value sets null, the id as Guid.Empty and IsSummation false.
        /// </summary>
        public EscalationScheduleItemResultSurrogate()
        {
        }

        public EscalationScheduleItemResultSurrogate(Guid scheduleItemId, EscalatedResourceValueSurrogate costEstimateResourceEscalationValues, EscalatedResourceValueSurrogate itemTotalResourceEscalationValues, bool isSummation)
        {
            ScheduleItemId = scheduleItemId;
            CostEstimateResourceEscalationValues = costEstimateResourceEscalationValues;
            ItemTotalResourceEscalationValues = itemTotalResourceEscalationValues;
            IsSummation = isSummation;
        }

        public static implicit operator EscalationScheduleItemResultSurrogate(EscalationScheduleItemResult value)
        {
            if (value == null) { return null; }
            // The arguments follow the constructor order, which matches ProtoMember numbers 1 to
            // 4.
            return new EscalationScheduleItemResultSurrogate(
                value.Id,
                value.CostEstimateResourceEscalationValues,
                value.ItemTotalResourceEscalationValues,
                value.IsSummation);
        }

        public static implicit operator EscalationScheduleItemResult(EscalationScheduleItemResultSurrogate value)
        {
            if (value == null) { return null; }
            // The domain constructor takes the same four values in the same order, so adding a
            // field means extending both constructors and both operators.
            return new EscalationScheduleItemResult(
                value.ScheduleItemId,
                value.CostEstimateResourceEscalationValues,
                value.ItemTotalResourceEscalationValues,
                value.IsSummation);
        }
    }
}
