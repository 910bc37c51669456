/*
 * Immutable deferred income entry compared by value. It holds the same date, description, id and
 * value as a deferred cost, plus a calculation method, a percentage of contract value and a
 * cumulative value. Equals and GetHashCode use all seven fields in the same order, so equal
 * instances hash alike.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    [ProtoContract(Surrogate = typeof(AdvancedDeferredIncomeSurrogate))]
    public class AdvancedDeferredIncome : IAdvancedDeferredIncome
    {
        public AdvancedDeferredIncome()
        {
        }

        /// <summary>
        /// Copies all seven fields, including CumulativeValue, from any interface implementation.
        /// </summary>
        public AdvancedDeferredIncome(IAdvancedDeferredIncome advancedDeferredIncome)
            : this(advancedDeferredIncome.Id, advancedDeferredIncome.Date, advancedDeferredIncome.Description, advancedDeferredIncome.Value, advancedDeferredIncome.CalculationMethod, advancedDeferredIncome.PercentageOfContractValue, advancedDeferredIncome.CumulativeValue)
        {
        }

        /// <summary>
        /// CumulativeValue defaults to null, so callers that leave it out create entries that
        /// differ from ones created with a cumulative value.
        /// </summary>
        public AdvancedDeferredIncome(Guid id, DateTime date, string description, decimal? value, AdvancedDeferredIncomeCalculationMethodEnum calculationMethodEnum, decimal? percentageOfContractValue, decimal? cumulativeValue = null)
        {
            Id = id;
            Date = date;
            Description = description;
            Value = value;
            CalculationMethod = calculationMethodEnum;
            PercentageOfContractValue = percentageOfContractValue;
            CumulativeValue = cumulativeValue;
        }

        public DateTime Date { get; }
        public string Description { get; }
        public Guid Id { get; }
        public decimal? Value { get; }

        public AdvancedDeferredIncomeCalculationMethodEnum CalculationMethod { get; }
        public decimal? PercentageOfContractValue { get; }
        public decimal? CumulativeValue { get; }

        public override int GetHashCode()
        {
            // Each null nullable field hashes as 1. The enum contributes the hash of its
            // underlying value.
            return Date.GetHashCode()
                .ShiftAndWrapHashCode(Description?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(Id.GetHashCode())
                .ShiftAndWrapHashCode(Value?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(CalculationMethod.GetHashCode())
                .ShiftAndWrapHashCode(PercentageOfContractValue?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(CumulativeValue?.GetHashCode() ?? 1);
        }

        public override bool Equals(object obj)
        {
            // As with deferred cost, an instance of a subclass can compare equal to a base
            // instance.
            if (!(obj is AdvancedDeferredIncome advancedDeferredIncome))
                return false;

            if (ReferenceEquals(this, advancedDeferredIncome))
                return true;

            // Matches on ticks alone; DateTime Kind is ignored.
            if (advancedDeferredIncome.Date.CompareTo(Date) != 0)
                return false;

            if (advancedDeferredIncome.Description != Description)
                return false;

            if (advancedDeferredIncome.Id != Id)
                return false;

            if (advancedDeferredIncome.Value != Value)
                return false;

            // Enums compare by their underlying value.
            if (advancedDeferredIncome.CalculationMethod != CalculationMethod)
                return false;

            // The nullable decimals use lifted comparison: null equals null, and 50m equals
            // 50.00m.
            if (advancedDeferredIncome.PercentageOfContractValue != PercentageOfContractValue)
                return false;

            if (advancedDeferredIncome.CumulativeValue != CumulativeValue)
                return false;

            return true;
        }
    }
}
