/*
 * Request message that bundles quoter field updates in an array, readable by both
 * DataContractSerializer and protobuf-net.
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
    /// Updates fields of quoters, one entry per quoter.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuoterFieldsRequest : IRequest
    {
        /// <summary>
        /// Array.Empty gives a shared zero-length array as the default, so callers see no entries
        /// instead of null.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public UpdateQuoterFieldsRequestDto[] Requests { get; set; } = Array.Empty<UpdateQuoterFieldsRequestDto>();
    }
}
