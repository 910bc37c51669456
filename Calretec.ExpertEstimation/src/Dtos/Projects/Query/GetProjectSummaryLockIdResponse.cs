/*
 * Response carrying a single Guid, ProjectSummaryLockId, with the standard error and info message
 * lists.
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
    public class GetProjectSummaryLockIdResponse : ResponseBase
    {
        /// <summary>
        /// Guid.Empty when unassigned; protobuf-net reads a missing field back as that same
        /// default.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectSummaryLockId { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
