/*
 * Request naming one quotation comparison by ComparisonId and listing the resource DTOs to apply
 * to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationResourcesRequest : IRequest
    {
        /// <summary>
        /// A receiver sees Guid.Empty here if the sender never sets the id.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid ComparisonId { get; set; }

        /// <summary>
        /// Tag 2 follows the id. The list starts empty rather than null.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<QuotationComparisonResourceDto> Requests { get; set; } = new();
    }
}
