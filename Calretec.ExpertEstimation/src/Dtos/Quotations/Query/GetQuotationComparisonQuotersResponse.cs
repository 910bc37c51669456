/*
 * Response wrapping one QuotationComparisonQuoterListDto together with ResponseBase's error and
 * info message lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [ProtoContract]
    public class GetQuotationComparisonQuotersResponse : ResponseBase 
    {
        /// <summary>
        /// Has no initializer, so it is null unless the handler sets it or the decoded message
        /// contains it.
        /// </summary>
        [ProtoMember(1)]
        public QuotationComparisonQuoterListDto QuotationComparisonQuoterList { get; set; }

        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
