/*
 * Records a change to one attachment's setting for importing only numeric named cells. The whole
 * attachment is carried.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments
{
    public class ProjectAttachmentImportNumericNamedCellsOnlyUpdated : ProjectRelatedFact
    {
        public ProjectAttachmentImportNumericNamedCellsOnlyUpdated(Guid projectId, ProjectAttachment attachment) : base(projectId)
        {
            Attachment = attachment;
        }

        public ProjectAttachment Attachment { get; set; }
    }
}
