/*
 * Maps a cash-flow scenario's advanced deferred cost to and from a protobuf-serializable form,
 * carrying its id, date, description and optional value. Two implicit conversion operators let
 * code assign an entity where the surrogate is expected, and the reverse, each returning null for
 * null input so an absent cost stays absent.
 */
using ProtoBuf;
using System;

using Entity = Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate.AdvancedDeferredCost;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class AdvancedDeferredCostSurrogate
    {
        public AdvancedDeferredCostSurrogate() { }

        public AdvancedDeferredCostSurrogate(Guid id, DateTime date, string description, decimal? value)
        {
            Id = id;
            Date = date;
            Description = description;
            Value = value;
        }

        /// <summary>
        /// The ProtoMember numbers are the wire identity of each field; renumbering or reusing one
        /// makes previously stored data read into the wrong property.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public DateTime Date { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public decimal? Value { get; }

        public static implicit operator AdvancedDeferredCostSurrogate(Entity value)
        {
            if (value == null) return null;

            return new AdvancedDeferredCostSurrogate(
                value.Id,
                value.Date,
                value.Description,
                value.Value);
        }

        public static implicit operator Entity(AdvancedDeferredCostSurrogate value)
        {
            if (value == null) return null;

            return new Entity(
                value.Id,
                value.Date,
                value.Description,
                value.Value);
        }
    }
}
