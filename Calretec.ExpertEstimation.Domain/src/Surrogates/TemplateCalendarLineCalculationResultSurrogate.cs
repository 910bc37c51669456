/*
 * Converts one calendar line's calculation result to and from a protobuf surrogate: its total, its
 * equivalent ordinary hours and its values per penalty rate classification, keyed by Guid.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TemplateCalendarLineCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int LineNumber { get; }

        [ProtoMember(3)]
        public decimal Total { get; }

        [ProtoMember(4)]
        public Dictionary<Guid, decimal> PenaltyRateClassificationValues { get; }

        [ProtoMember(5)]
        public decimal EquivalentOrdinaryHours { get; }

        /// <summary>
        /// The classification dictionary starts empty, so a line with none reads back as an empty
        /// dictionary.
        /// </summary>
        public TemplateCalendarLineCalculationResultSurrogate()
        {
            PenaltyRateClassificationValues = new Dictionary<Guid, decimal>();
        }

        public TemplateCalendarLineCalculationResultSurrogate(Guid id, int lineNumber, decimal total,
            Dictionary<Guid, decimal> penaltyRateClassificationValues, decimal equivalentOrdinaryHours)
        {
            Id = id;
            LineNumber = lineNumber;
            Total = total;
            PenaltyRateClassificationValues = penaltyRateClassificationValues;
            EquivalentOrdinaryHours = equivalentOrdinaryHours;
        }

        public static implicit operator TemplateCalendarLineCalculationResultSurrogate(TemplateCalendarLineCalculationResult value)
        {
            // The classification values are copied into a new dictionary, so the surrogate does
            // not share the entity's instance, and a null becomes an empty one.
            return value == null ? null : new TemplateCalendarLineCalculationResultSurrogate(
                value.Id,
                value.LineNumber,
                value.Total,
                new Dictionary<Guid, decimal>(value.PenaltyRateClassificationValues ?? new Dictionary<Guid, decimal>()),
                value.EquivalentOrdinaryHours);
        }

        public static implicit operator TemplateCalendarLineCalculationResult(TemplateCalendarLineCalculationResultSurrogate value)
        {
            // Here the surrogate's dictionary is passed on without a copy, and only a null is
            // replaced by an empty one. For example, a surrogate holding two classifications gives
            // a result built from that same two-entry dictionary object.
            return value == null ? null : new TemplateCalendarLineCalculationResult(
                value.Id,
                value.LineNumber,
                value.Total,
                value.PenaltyRateClassificationValues ?? new Dictionary<Guid, decimal>(),
                value.EquivalentOrdinaryHours);
        }
    }
}
