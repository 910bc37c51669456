/*
 * Response carrying only the error and info message lists overridden from ResponseBase, under tags
 * 1000 and 1001; it defines no payload member.
 */
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [ProtoContract]
    public class GetQuotationComparisonQuoteResponse : ResponseBase 
    {
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
