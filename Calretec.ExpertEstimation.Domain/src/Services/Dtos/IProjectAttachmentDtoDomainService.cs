/*
 * Converts a project attachment into a ProjectAttachmentDto, with the project id passed separately
 * from the attachment.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IProjectAttachmentDtoDomainService
	{
		ProjectAttachmentDto ToDto(Guid projectId, IProjectAttachment attachment);
	}
}
