/*
 * Request pairing a quotation comparison id with a quoter id to select one quote; either id is
 * Guid.Empty when not supplied.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [DataContract]
    [ProtoContract]
    public class GetQuotationComparisonQuoteRequest : IRequest, IRequestResponse {
        [ProtoMember(1)]
        [DataMember]
        public Guid QuotationComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid QuoterId { get; set; }
    }
}
