/*
 * Declares conflict detection between a project and a collection of ResourceClipboardModel items,
 * returning an array of ResourceConflictDto.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IResourceConflictDomainService
    {
        ResourceConflictDto[] DetermineConflicts(Guid projectId, ICollection<ResourceClipboardModel> newResources);
    }
}
