/*
 * Reports updated codes in a project as a list of code DTOs plus the owning code-set id, both
 * assigned after construction.
 */
using Calretec.ExpertEstimation.Dtos.Codes;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodesUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList stops protobuf-net from appending decoded codes to the initializer's empty
        /// list.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<CodeDto> Codes { get; set; } = new List<CodeDto>();

        public CodesUpdatedMessage() : base(Guid.Empty) { }

        public CodesUpdatedMessage(Guid projectId) : base(projectId) { }

        [DataMember]
        [ProtoMember(2)]
        public Guid CodeSetId { get; set; }
    }
}
