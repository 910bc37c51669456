/*
 * Response holding a list of quotation comparisons alongside the error and info message lists
 * overridden from ResponseBase.
 */
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [ProtoContract]
    public class GetAllQuotationsComparisonsResponse : ResponseBase
    {
        [ProtoMember(1)]
        public List<QuotationComparisonDto> QuotationComparisons { get; set; } =
            new List<QuotationComparisonDto>();

        /// <summary>
        /// The message lists use tags 1000 and 1001, so payload members can take low numbers
        /// without colliding.
        /// </summary>
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
