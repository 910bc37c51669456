/*
 * Reports new comment text for attachments of one project, keyed by attachment id, with the
 * project id handed to the ProjectScopedMessage base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectAttachmentsCommentsChangedMessage : ProjectScopedMessage
    {
        public ProjectAttachmentsCommentsChangedMessage() : base(Guid.Empty)
        {
        }

        public ProjectAttachmentsCommentsChangedMessage(Guid projectId) : base(projectId)
        {
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid,string> CommentsByAttachmentId { get; set; } = new Dictionary<Guid, string>();
    }
}
