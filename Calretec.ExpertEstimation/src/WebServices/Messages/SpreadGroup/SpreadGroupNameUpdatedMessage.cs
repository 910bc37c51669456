/*
 * Carries one spread group's new name, addressed by project and entity id, in a form both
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
    public sealed class SpreadGroupNameUpdatedMessage : ProjectScopedMessageForAnEntity
    {
        public SpreadGroupNameUpdatedMessage() : base(Guid.Empty, Guid.Empty) { }

        public SpreadGroupNameUpdatedMessage(Guid projectId, Guid entityId, string name)
            : base(projectId, entityId)
        {
            Name = name;
        }

        /// <summary>
        /// Sender and receiver must agree on tag 1, or the name is not read back.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }
    }
}
