/*
 * Reports changed import-numeric-named-cells-only flags for attachments of one project, all
 * carried in one map keyed by attachment id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectAttachmentsImportNumericNamedCellsOnlyChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> ImportNumericNamedCellsOnlyByAttachmentId { get; set; } = new Dictionary<Guid, bool>();

        /// <summary>
        /// Parameterless form for serializers; it leaves the project id as Guid.Empty.
        /// </summary>
        public ProjectAttachmentsImportNumericNamedCellsOnlyChangedMessage() : base(Guid.Empty)
        {
        }

        public ProjectAttachmentsImportNumericNamedCellsOnlyChangedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
