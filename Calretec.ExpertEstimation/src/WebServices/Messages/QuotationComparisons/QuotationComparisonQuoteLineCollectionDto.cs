/*
 * Wraps a QuoteLineDto array as one message so it can be a dictionary value under protobuf-net,
 * which does not nest a bare array inside another collection.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons
{
    [DataContract]
    [ProtoContract]
    public sealed class QuotationComparisonQuoteLineCollectionDto
    {
        public QuotationComparisonQuoteLineCollectionDto()
        {
            QuoteLines = Array.Empty<QuoteLineDto>();
        }

        public QuotationComparisonQuoteLineCollectionDto(QuoteLineDto[] quoteLines)
        {
            QuoteLines = quoteLines;
        }

        /// <summary>
        /// Only protobuf-net writes this array; with no DataMember, the data-contract serializer
        /// leaves it out.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public QuoteLineDto[] QuoteLines { get; private set; }
    }
}
