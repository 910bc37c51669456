/*
 * Copies one quoted resource line between QuotationResource and a protobuf-net contract: its id,
 * the resource it refers to, an optional quoted quantity and a line number. Null maps to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuotationResourceSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public Guid ResourceId { get; }

        /// <summary>
        /// The property is nullable, so a line without a quoted quantity keeps null through both
        /// conversions instead of becoming zero.
        /// </summary>
        [ProtoMember(3)]
        public decimal? QuotedQuantity { get; }

        [ProtoMember(4)]
        public int LineNumber { get; }

        public QuotationResourceSurrogate()
        {
        }

        public QuotationResourceSurrogate(Guid id, Guid resourceId, decimal? quotedQuantity, int lineNumber)
        {
            Id = id;
            ResourceId = resourceId;
            QuotedQuantity = quotedQuantity;
            LineNumber = lineNumber;
        }

        public static implicit operator QuotationResourceSurrogate(QuotationResource value)
        {
            // Both operators pass the four values in the same order. Id and ResourceId are both
            // Guids, so swapping them would still compile.
            return value == null ? null : new QuotationResourceSurrogate(value.Id, value.ResourceId, value.QuotedQuantity, value.LineNumber);
        }

        public static implicit operator QuotationResource(QuotationResourceSurrogate value)
        {
            return value == null ? null : new QuotationResource(value.Id, value.ResourceId, value.QuotedQuantity, value.LineNumber);
        }
    }
}
