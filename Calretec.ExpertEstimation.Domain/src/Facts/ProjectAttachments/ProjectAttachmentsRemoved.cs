/*
 * Records attachments removed from a project. Unlike the added fact, it holds them through the
 * IProjectAttachment interface.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments
{
    public class ProjectAttachmentsRemoved : ProjectRelatedFact
    {
        public ProjectAttachmentsRemoved(Guid projectId, IProjectAttachment[] projectAttachments) : base(projectId)
        {
            ProjectAttachments = projectAttachments;
        }

        public IProjectAttachment[] ProjectAttachments { get; set; }
    }
}
