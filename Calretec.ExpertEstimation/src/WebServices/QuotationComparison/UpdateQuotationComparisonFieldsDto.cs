using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// New values for the fields of one quotation comparison. Only the fields flagged in Fields are
    /// applied.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonFieldsDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public QuotationComparisonFields Fields { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Description { get; set; }
    }
}
