/*
 * Maps a project's ProjectAttachments collection, with its project id, item list and version, to
 * and from a protobuf-net surrogate. Each item is converted through ProjectAttachmentSurrogate's
 * implicit operators, and null converts to null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectAttachmentsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        
        [ProtoMember(2)]
        public List<ProjectAttachmentSurrogate> Items { get; }
        
        [ProtoMember(3)]
        public int Version { get; }

        /// <summary>
        /// Items starts empty, so a surrogate built without arguments still has a list for the
        /// domain conversion to enumerate.
        /// </summary>
        public ProjectAttachmentsSurrogate()
        {
            Items = new List<ProjectAttachmentSurrogate>();
        }

        public ProjectAttachmentsSurrogate(Guid projectId, List<ProjectAttachmentSurrogate> items, int version)
        {
            ProjectId = projectId;
            Items = items;
            Version = version;
        }

        public static implicit operator ProjectAttachmentsSurrogate(ProjectAttachments value)
        {
            // The domain's Id becomes ProjectId. Each item is cast to ProjectAttachment first, so
            // that the surrogate operator taking that type applies.
            return value != null
                ? new ProjectAttachmentsSurrogate(value.Id, value.Items.Select(i => (ProjectAttachmentSurrogate)(ProjectAttachment)i).ToList(), value.Version)
                : null;
        }
        
        public static implicit operator ProjectAttachments(ProjectAttachmentsSurrogate value)
        {
            return value != null
                ? new ProjectAttachments(value.ProjectId, value.Items.Select(i => (ProjectAttachment)i).ToList())
                {
                    // Version is not a constructor argument, so it is set after construction.
                    Version = value.Version
                }
                : null;
        }
    }
}
