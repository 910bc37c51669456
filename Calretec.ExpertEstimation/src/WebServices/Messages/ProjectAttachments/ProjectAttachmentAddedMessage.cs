/*
 * Describes attachments newly added to a project, serialized by both the data-contract serializer
 * and protobuf-net, with the project id handed to the ProjectScopedMessage base.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectAttachmentAddedMessage : ProjectScopedMessage
    {
        public ProjectAttachmentAddedMessage() : base(Guid.Empty)
        {
        }

        public ProjectAttachmentAddedMessage(Guid projectId) : base(projectId)
        {
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ProjectAttachmentDto> Added { get; set; } = new List<ProjectAttachmentDto>();
    }
}
