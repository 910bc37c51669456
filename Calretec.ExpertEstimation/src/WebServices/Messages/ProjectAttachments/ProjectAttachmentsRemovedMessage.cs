using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments
{
    /// <summary>
    /// Contains the ids of the attachments that were removed from a project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class ProjectAttachmentsRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Ids of attachments that were removed from a project.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> ProjectAttachmentIds { get; set; } = new List<Guid>();
        
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public ProjectAttachmentsRemovedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance for a project.
        /// </summary>
        /// <param name="projectId">Id of the project that was updated.</param>
        public ProjectAttachmentsRemovedMessage(Guid projectId)
            : base(projectId)
        {
            // Nothing to do here.
        }
    }
}
