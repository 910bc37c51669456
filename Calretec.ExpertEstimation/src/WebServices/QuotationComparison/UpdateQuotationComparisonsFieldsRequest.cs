/*
 * Wraps a list of comparison field updates in a request message that both DataContractSerializer
 * and protobuf-net can read and write.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// Updates fields of quotation comparisons, one entry per comparison.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonsFieldsRequest : IRequest
    {
        /// <summary>
        /// Starts as an empty list rather than null. Protobuf tag 1 must stay unchanged so existing
        /// peers can still read the field.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateQuotationComparisonFieldsDto> Updates { get; set; } = new List<UpdateQuotationComparisonFieldsDto>();
    }
}
