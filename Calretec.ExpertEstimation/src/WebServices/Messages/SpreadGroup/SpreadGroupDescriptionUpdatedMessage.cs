/*
 * Carries one spread group's new description, addressed by project and entity id, in a form both
 * DataContract and protobuf-net can serialize.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SpreadGroup
{
    [DataContract]
    [ProtoContract]
    public sealed class SpreadGroupDescriptionUpdatedMessage : ProjectScopedMessageForAnEntity
    {
        /// <summary>
        /// Empty Guids leave the project and entity unset until the values are filled in.
        /// </summary>
        public SpreadGroupDescriptionUpdatedMessage() : base(Guid.Empty, Guid.Empty) { }

        public SpreadGroupDescriptionUpdatedMessage(Guid projectId, Guid entityId, string description)
            : base(projectId, entityId)
        {
            Description = description;
        }

        [DataMember]
        [ProtoMember(1)]
        public string Description { get; set; }
    }
}
