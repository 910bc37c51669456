/*
 * Response carrying a list of quotation comparison resources plus the error and info message lists
 * overridden from ResponseBase.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [ProtoContract]
    public class GetAllQuotationResourcesResponse : ResponseBase 
    {
        [ProtoMember(1)]
        public List<QuotationComparisonResourceDto> QuotationComparisonResources { get; set; } =
            new List<QuotationComparisonResourceDto>();

        /// <summary>
        /// Tags 1000 and 1001 keep the overridden message lists apart from the payload tags, which
        /// start at 1.
        /// </summary>
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
