/*
 * Declares conflict detection between a project and a collection of ResourceTemplateClipboardModel
 * items. It returns an IEnumerable of ResourceTemplateConflictDto.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IResourceTemplateConflictDomainService
    {
        IEnumerable<ResourceTemplateConflictDto> DetermineConflicts(Guid projectId, ICollection<ResourceTemplateClipboardModel> newTemplates);
    }
}
