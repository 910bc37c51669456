/*
 * Request asking for the quoters of one quotation comparison, given by QuotationComparisonId; an
 * unset id is Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [DataContract]
    [ProtoContract]
    public class GetQuotationComparisonQuotersRequest : IRequest, IRequestResponse 
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid QuotationComparisonId { get; set; }
    }
}
