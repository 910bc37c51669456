using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// The new factor of one quoter (Id) of a quotation comparison.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuoterFactorRequestDto : EntityDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ComparisonId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal Factor { get; set; }
    }
}
