/*
 * Links a quotation comparison entry to a resource, with an optional quoted quantity and a line
 * number. It is built from plain values or from an IQuotationResource.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [ProtoContract]
    public class QuotationComparisonResourceDto
    {
        /// <summary>
        /// Leaves every member at its default; protobuf-net fills the private setters when
        /// decoding.
        /// </summary>
        public QuotationComparisonResourceDto()
        {
        }

        public QuotationComparisonResourceDto(Guid id, Guid resourceId, decimal? quotedQuantity, int lineNumber)
        {
            Id = id;
            ResourceId = resourceId;
            QuotedQuantity = quotedQuantity;
            LineNumber = lineNumber;
        }

        public QuotationComparisonResourceDto(IQuotationResource item)
        {
            Id = item.Id;
            ResourceId = item.ResourceId;
            QuotedQuantity = item.QuotedQuantity;
            LineNumber = item.LineNumber;
        }

        [ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Tag 2 is not used by any member of this class.
        /// </summary>
        [ProtoMember(3)]
        public Guid ResourceId { get; private set; }

        [ProtoMember(4)]
        public decimal? QuotedQuantity { get; private set; }

        [ProtoMember(5)]
        public int LineNumber { get; private set; }
    }
}
