/*
 * Returns a cloned subcontractor as a SubcontractorDto, with the inherited error and info message
 * lists. Its shape matches AddSubcontractorResponse but it is a separate contract type.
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
    public class CloneSubcontractorResponse : ResponseBase
    {
        /// <summary>
        /// NewSubcontractor is null unless the service assigns the copy, so check it before reading
        /// its fields.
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
