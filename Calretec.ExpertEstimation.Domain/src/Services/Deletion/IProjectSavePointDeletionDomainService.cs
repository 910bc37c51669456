/*
 * Declares deletion of project save points. The request is wrapped in RequestBase, and no separate
 * project id parameter is taken.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IProjectSavePointDeletionDomainService
{
    DeleteProjectSavePointsResponse Delete(RequestBase<DeleteProjectSavePointsRequest> request);
}
