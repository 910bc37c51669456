/*
 * Wraps a list of per-quote detail rows; without OverwriteList, protobuf-net appends decoded rows
 * to the initializer's empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [ProtoContract]
    public class QuotationComparisonDetailsListDto
    {
        [ProtoMember(1)]
        public List<QuotationComparisonDetailsDto> Quotes { get; set; } =
            new List<QuotationComparisonDetailsDto>();
    }
}
