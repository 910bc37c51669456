/*
 * Carries the updated note of one project as a raw byte array, paired with the project id held by
 * the ProjectScopedMessage base.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectNote
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectNoteUpdatedMessage : ProjectScopedMessage
    {
        public ProjectNoteUpdatedMessage() : base(Guid.Empty)
        {
        }

        public ProjectNoteUpdatedMessage(Guid projectId, byte[] projectNoteContent) : base(projectId)
        {
            ProjectNoteContent = projectNoteContent;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public byte[] ProjectNoteContent { get; set; } = Array.Empty<byte>();
    }
}
