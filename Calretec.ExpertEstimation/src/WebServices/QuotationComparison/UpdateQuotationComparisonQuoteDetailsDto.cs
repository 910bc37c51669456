using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// New quote details of one quoter of a quotation comparison: its quote lines and whether its
    /// allocations are portioned automatically.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonQuoteDetailsDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public bool AutomaticPortioned { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public List<UpdateQuotationComparisonQuoteLineDto> QuoteLines { get; set; } = new List<UpdateQuotationComparisonQuoteLineDto>();
    }
}
