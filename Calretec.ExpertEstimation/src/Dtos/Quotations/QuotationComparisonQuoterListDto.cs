/*
 * Holds the quoters of a quotation comparison; the second constructor copies a sequence's items
 * into the list the initializer creates.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [ProtoContract]
    public class QuotationComparisonQuoterListDto
    {
        [ProtoMember(1, OverwriteList = true)]
        public List<QuoterDto> Quoters { get; set; } = new List<QuoterDto>();

        public QuotationComparisonQuoterListDto()
        {
        }

        public QuotationComparisonQuoterListDto(IEnumerable<QuoterDto> quoters)
        {
            // AddRange throws on a null sequence, and duplicate quoters are kept.
            Quoters.AddRange(quoters);
        }
    }
}
