/*
 * Converts cost payment processing items to and from a protobuf-net contract type for binary
 * storage. Saving copies each entity property into the full constructor. Loading hands the stored
 * values back to the entity's own constructor. A null value converts to null in both directions.
 * The parameterless constructor lets the deserializer create an instance before it fills the
 * members by number.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// Surrogate for cost payment processing settings: accrual type, day count, reference, period,
    /// optional start date and inheritance flag.
    /// </summary>
    [ProtoContract]
    public class CostPaymentProcessingItemSurrogate
    {
        /// <summary>
        /// Each number is this field's identity in stored data, so changing or reusing a number
        /// misreads data already saved.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public AccrualType AccrualType { get; }

        [ProtoMember(3)]
        public int Days { get; }

        [ProtoMember(4)]
        public AccrualReference Reference { get; }

        [ProtoMember(5)]
        public AccrualPeriod Period { get; }

        /// <summary>
        /// Nullable, so an absent start date loads as null rather than DateTime.MinValue.
        /// </summary>
        [ProtoMember(6)]
        public DateTime? StartDate { get; }

        [ProtoMember(7)]
        public bool IsInheriting { get; }

        /// <summary>
        /// Any member absent from the stored data keeps its default, so Days reads as zero and
        /// IsInheriting as false.
        /// </summary>
        public CostPaymentProcessingItemSurrogate()
        {
        }

        public CostPaymentProcessingItemSurrogate(Guid id, AccrualType accrualType, int days, AccrualReference reference, AccrualPeriod period, DateTime? startDate, bool isInheriting)
        {
            Id = id;
            AccrualType = accrualType;
            Days = days;
            Reference = reference;
            Period = period;
            StartDate = startDate;
            IsInheriting = isInheriting;
        }

        public static implicit operator CostPaymentProcessingItemSurrogate(CostPaymentProcessingItem value)
        {
            return value == null ? null : new CostPaymentProcessingItemSurrogate(value.Id, value.AccrualType, value.Days, value.Reference, value.Period, value.StartDate, value.IsInheriting);
        }

        public static implicit operator CostPaymentProcessingItem(CostPaymentProcessingItemSurrogate value)
        {
            // Loading goes through the entity constructor, so whatever that constructor checks
            // also applies to stored values.
            return value == null ? null : new CostPaymentProcessingItem(value.Id, value.AccrualType, value.Days, value.Reference, value.Period, value.StartDate, value.IsInheriting);
        }
    }
}
