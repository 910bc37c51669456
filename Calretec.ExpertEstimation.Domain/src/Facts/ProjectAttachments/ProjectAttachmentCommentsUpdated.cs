/*
 * Records an update to one project attachment's comments. The whole attachment object is carried,
 * not just the comment text.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments
{
    public class ProjectAttachmentCommentsUpdated : ProjectRelatedFact
    {
        public ProjectAttachmentCommentsUpdated(Guid projectId, ProjectAttachment attachment) : base(projectId)
        {
            Attachment = attachment;
        }

        public ProjectAttachment Attachment { get; set; }
    }
}
