/*
 * Request naming one quotation comparison by id for analysis; an id left unset arrives as
 * Guid.Empty.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [DataContract]
    [ProtoContract]
    public class GetQuotationComparisonAnalysisRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid QuotationComparisonId { get; set; }
    }
}
