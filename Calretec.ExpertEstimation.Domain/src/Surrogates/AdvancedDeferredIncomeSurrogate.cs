/*
 * Maps an advanced deferred income entry to and from a protobuf-serializable form. Besides the
 * fields of the cost variant, it carries a calculation method, a percentage of contract value and
 * a cumulative value. The implicit operators copy all seven values field for field and pass null
 * through as null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System;

using Entity = Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate.AdvancedDeferredIncome;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class AdvancedDeferredIncomeSurrogate
    {
        public AdvancedDeferredIncomeSurrogate() { }

        public AdvancedDeferredIncomeSurrogate(Guid id, DateTime date, string description, decimal? value, AdvancedDeferredIncomeCalculationMethodEnum calculationMethodEnum, decimal? percentageOfContractValue, decimal? cumulativeValue)
        {
            Id = id;
            Date = date;
            Description = description;
            Value = value;
            CalculationMethodEnum = calculationMethodEnum;
            PercentageOfContractValue = percentageOfContractValue;
            CumulativeValue = cumulativeValue;
        }

        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public DateTime Date { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public decimal? Value { get; }

        /// <summary>
        /// The entity exposes this as CalculationMethod while only the surrogate uses the Enum
        /// suffix, so both operators must pair the two names by hand.
        /// </summary>
        [ProtoMember(5)]
        public AdvancedDeferredIncomeCalculationMethodEnum CalculationMethodEnum { get; }

        /// <summary>
        /// PercentageOfContractValue and CumulativeValue are nullable, so a missing figure
        /// round-trips as null rather than as zero.
        /// </summary>
        [ProtoMember(6)]
        public decimal? PercentageOfContractValue { get; }

        [ProtoMember(7)]
        public decimal? CumulativeValue { get; }

        public static implicit operator AdvancedDeferredIncomeSurrogate(Entity value)
        {
            if (value == null) return null;

            return new AdvancedDeferredIncomeSurrogate(
                value.Id,
                value.Date,
                value.Description,
                value.Value,
                value.CalculationMethod,
                value.PercentageOfContractValue,
                value.CumulativeValue);
        }

        public static implicit operator Entity(AdvancedDeferredIncomeSurrogate value)
        {
            if (value == null) return null;

            // Arguments follow the entity constructor's order; because value, percentage and
            // cumulative value are all decimal?, swapping two of them still compiles and silently
            // mixes up the figures.
            return new Entity(
                value.Id,
                value.Date,
                value.Description,
                value.Value,
                value.CalculationMethodEnum,
                value.PercentageOfContractValue,
                value.CumulativeValue);
        }
    }
}
