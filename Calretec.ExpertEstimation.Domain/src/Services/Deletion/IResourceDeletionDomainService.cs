/*
 * Declares three resource deletions in a project, each taking a list of ids: plain deletion,
 * recursive deletion and deletion of resource folders. Each returns its own response type.
 */
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IResourceDeletionDomainService
{
    DeleteResourcesResponse DeleteResources(Guid projectId, List<Guid> ids);
    RecursiveDeleteResourcesResponse RecursiveDelete(Guid projectId, List<Guid> ids);
    DeleteFolderResponse DeleteResourceFolders(Guid projectId, List<Guid> ids);
}
