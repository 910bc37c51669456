/*
 * Response wrapping a single ProjectNamesAndIdDto with the error and info message lists overridden
 * from ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetProjectNamesByIdResponse : ResponseBase
    {
        /// <summary>
        /// No initializer: an unassigned value stays null, protobuf-net writes nothing for it, and
        /// the receiver reads null back.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ProjectNamesAndIdDto ProjectNamesAndIds { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
