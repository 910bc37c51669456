/*
 * Response carrying a ProjectPropertiesLinkedProjectsDto as its only payload, plus the message
 * lists overridden from ResponseBase.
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
    public class GetLinkedProjectsResponse : ResponseBase
    {

        /// <summary>
        /// Not initialized, so it stays null when the sender never set it; check it before reading.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ProjectPropertiesLinkedProjectsDto LinkedProjects { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
