/*
 * Immutable cost entry with a date, a description, an id and an optional value, compared by value.
 * Equals and GetHashCode use the same four fields, so instances with equal fields act as the same
 * key in hash sets and dictionaries.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    [ProtoContract(Surrogate = typeof(AdvancedDeferredCostSurrogate))]
    public class AdvancedDeferredCost : IAdvancedDeferredCost
    {
        public AdvancedDeferredCost()
        {
        }

        /// <summary>
        /// Copies the four fields from any implementation of the interface into this concrete type.
        /// </summary>
        public AdvancedDeferredCost(IAdvancedDeferredCost advancedDeferredCost)
            : this(advancedDeferredCost.Id, advancedDeferredCost.Date, advancedDeferredCost.Description, advancedDeferredCost.Value)
        {
        }

        public AdvancedDeferredCost(Guid id, DateTime date, string description, decimal? value)
        {
            Id = id;
            Date = date;
            Description = description;
            Value = value;
        }

        public DateTime Date { get; }
        public string Description { get; }
        public Guid Id { get; }
        public decimal? Value { get; }

        public override int GetHashCode()
        {
            // A null description or value hashes as 1. The four hashes are combined in a fixed
            // order through ShiftAndWrapHashCode.
            return Date.GetHashCode()
                .ShiftAndWrapHashCode(Description?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(Id.GetHashCode())
                .ShiftAndWrapHashCode(Value?.GetHashCode() ?? 1);
        }

        public override bool Equals(object obj)
        {
            // Calvetro type match is not required: a subclass instance can compare equal to a base
            // instance.
            if (!(obj is AdvancedDeferredCost advancedDeferredCost))
                return false;

            if (ReferenceEquals(this, advancedDeferredCost))
                return true;

            // DateTime.CompareTo compares ticks only, so DateTime values whose Kind differs still
            // match.
            if (advancedDeferredCost.Date.CompareTo(Date) != 0)
                return false;

            if (advancedDeferredCost.Description != Description)
                return false;

            if (advancedDeferredCost.Id != Id)
                return false;

            // Lifted nullable comparison: two nulls are equal, null against any number is not, and
            // 1.0m equals 1.00m.
            if (advancedDeferredCost.Value != Value)
                return false;

            return true;
        }
    }
}
