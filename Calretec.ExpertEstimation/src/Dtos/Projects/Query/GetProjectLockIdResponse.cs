/*
 * Response carrying a single Guid, ProjectLockId, with the standard message lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetProjectLockIdResponse : ResponseBase
    {
        /// <summary>
        /// Guid is a value type, so an unassigned lock id is Guid.Empty, never null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectLockId { get; set; }

        /// <summary>
        /// Error messages sit at tag 1000 so payload fields can take low numbers without clashing.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
