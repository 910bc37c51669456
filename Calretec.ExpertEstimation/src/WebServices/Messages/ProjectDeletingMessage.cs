/*
 * Announces that one project is being deleted, carrying its id in its own field at tag 1 rather
 * than through a project-scoped base.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectDeletingMessage : Message
    {
        public ProjectDeletingMessage() { }

        public ProjectDeletingMessage(Guid projectId)
        {
            this.ProjectId = projectId;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }
    }
}
