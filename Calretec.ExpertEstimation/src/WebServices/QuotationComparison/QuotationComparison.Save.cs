/*
 * Defines the request that carries a quote-details update for a quotation comparison, plus two
 * save responses. These responses report rejection reasons as plain strings instead of
 * ResponseBase messages. Success is worked out from those reasons rather than sent as a field of
 * its own.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonQuoteDetails : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public UpdateQuotationComparisonQuoteDetailsDto QuoteDetails { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonQuotersResponse : ISaveResponse, IResponse, IRequestResponse
    {
        /// <summary>
        /// Recomputed from the rejection list on every read. ProtoIgnore and the missing DataMember
        /// keep it off the wire, so a receiver rebuilds it from the list it deserialized.
        /// </summary>
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        /// <summary>
        /// Tag 100 holds the reasons. It starts as an empty list, so rejections can be added
        /// without first creating the list.
        /// </summary>
        [DataMember]
        [ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonQuoteDetailsResponse : ISaveResponse, IResponse, IRequestResponse
    {
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [DataMember]
        [ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new();
    }
}
