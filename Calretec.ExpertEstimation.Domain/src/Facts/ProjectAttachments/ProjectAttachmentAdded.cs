/*
 * Records project attachments added in one step. The attachments are concrete ProjectAttachment
 * objects, and the array stays publicly settable.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments
{
    public class ProjectAttachmentAdded : ProjectRelatedFact
    {
        public ProjectAttachmentAdded(Guid projectId, ProjectAttachment[] newProjectAttachments) : base(projectId)
        {
            NewProjectAttachments = newProjectAttachments;
        }

        public ProjectAttachment[] NewProjectAttachments { get; set; }
    }
}
