/*
 * Response wrapping a QuotationComparisonDetailsListDto with ResponseBase's error and info message
 * lists.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [ProtoContract]
    public class GetQuotationComparisonDetailsResponse : ResponseBase 
    {
        /// <summary>
        /// Has no initializer, so it stays null when the sender leaves it out.
        /// </summary>
        [ProtoMember(1)]
        public QuotationComparisonDetailsListDto ComparisonDetailsList { get; set; }

        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
