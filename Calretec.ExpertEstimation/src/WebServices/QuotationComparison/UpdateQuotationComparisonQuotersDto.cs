/*
 * Carries one quotation comparison id together with a list of per-quoter field updates. All of it
 * is tagged for DataContract and protobuf serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// New field values for quoters of one quotation comparison.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonQuotersDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        /// <summary>
        /// Starts empty, so a new instance holds no quoter updates rather than a null list.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<UpdateQuoterFieldsRequestDto> Quoters { get; set; } = new List<UpdateQuoterFieldsRequestDto>();
    }
}
