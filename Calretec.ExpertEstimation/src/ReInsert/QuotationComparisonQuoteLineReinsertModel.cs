/*
 * Serializable record of one quote line for reinsertion, written and read by both the DataContract
 * serializer and protobuf-net. The public constructor fills all thirteen properties in one pass
 * from its arguments. The last three properties have private setters, so after construction only
 * the constructor or a serializer can change them. The other ten stay publicly settable. The
 * private parameterless constructor gives protobuf-net an empty instance to fill member by member
 * during deserialization.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ReInsert
{
    [System.Runtime.Serialization.DataContractAttribute]
    [ProtoBuf.ProtoContractAttribute]
    public class QuotationComparisonQuoteLineReinsertModel
    {
        /// <summary>
        /// Private, so outside code must supply every value through the other constructor.
        /// Serializers can still reach it.
        /// </summary>
        private QuotationComparisonQuoteLineReinsertModel()
        {
        }

        /// <summary>
        /// Assigns each argument to the property of the same meaning, with no checks or
        /// conversions. Null strings and null nullable values are stored as given.
        /// </summary>
        public QuotationComparisonQuoteLineReinsertModel(
            Guid id,
            Guid quotationResourceId,
            decimal quotersRate, 
            string currencyCode,
            decimal factor, 
            decimal taxImpost,
            string comments,
            decimal percentageAllocated,
            Guid quoterId,
            decimal quantityFactor,
            decimal? originalRateAdjustment,
            string originalSupplier,
            ResourceState? originalResourceState)
        {
            Id = id;
            QuotationResourceId = quotationResourceId;
            QuotersRate = quotersRate;
            CurrencyCode = currencyCode;
            Factor = factor;
            TaxImpost = taxImpost;
            Comments = comments;
            PercentageAllocated = percentageAllocated;
            QuoterId = quoterId;
            QuantityFactor = quantityFactor;
            OriginalRateAdjustment = originalRateAdjustment;
            OriginalSupplier = originalSupplier;
            OriginalResourceState = originalResourceState;
        }

        /// <summary>
        /// Protobuf tags 1 to 13 identify each property on the wire. Renumbering one makes existing
        /// payloads load into the wrong member or be skipped.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(1)]
        public System.Guid Id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(2)]
        public Guid QuotationResourceId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(3)]
        public decimal QuotersRate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(4)]
        public string CurrencyCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(5)]
        public decimal Factor { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(6)]
        public decimal TaxImpost { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(7)]
        public string Comments { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(8)]
        public decimal PercentageAllocated { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(9)]
        public Guid QuoterId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(10)]
        public decimal QuantityFactor { get; set; }

        /// <summary>
        /// The private setter lets only the constructor and deserialization set this value, unlike
        /// the freely settable members above.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(11)]
        public decimal? OriginalRateAdjustment { get; private set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(12)]
        public string OriginalSupplier { get; private set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [ProtoBuf.ProtoMemberAttribute(13)]
        public ResourceState? OriginalResourceState { get; private set; }
    }
}
