/*
 * Returns the subcontractor created by an add call as a SubcontractorDto, together with the error
 * and info message lists that override ResponseBase members.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public class AddSubcontractorResponse : ResponseBase
    {
        /// <summary>
        /// There is no default value, so callers see null when no subcontractor was set. Protobuf
        /// tag 1 must stay unchanged for existing peers to read it.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public SubcontractorDto NewSubcontractor { get; set; }
        [ProtoMember(1000)]
        [DataMember()]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember()]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
