using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// New values for the fields of one quoter of a quotation comparison. Only the fields flagged in
    /// Fields are applied.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuoterFieldsRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public QuotationComparisonQuoterFields Fields { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Notes { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal QuoterFactor { get; set; }
    }
}
