/*
 * Returns one SubcontractorComparisonReinsertModel per removed comparison, with the error and info
 * message lists from ResponseBase. The models come from the ReInsert namespace and can be passed
 * back so the comparisons can be restored.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{

    [DataContract]
    [ProtoContract]
    public class RemoveComparisonsResponse : ResponseBase
    {
        /// <summary>
        /// The array starts empty rather than null, so callers can enumerate ReinsertModels even
        /// when the service added nothing. Protobuf tag 1 is the payload slot.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public SubcontractorComparisonReinsertModel[] ReinsertModels { get; set; } = Array.Empty<SubcontractorComparisonReinsertModel>();
        [ProtoMember(1000)]
        [DataMember()]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember()]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
