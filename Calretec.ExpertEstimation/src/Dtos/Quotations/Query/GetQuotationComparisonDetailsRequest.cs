/*
 * Request identifying, by QuotationComparisonId alone, the quotation comparison whose details are
 * wanted. The id is written under protobuf tag 1 and by member name for DataContract.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [DataContract]
    [ProtoContract]
    public class GetQuotationComparisonDetailsRequest : IRequest, IRequestResponse 
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid QuotationComparisonId { get; set; }
    }
}
