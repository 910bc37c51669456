/*
 * Serial write access repository for projects. It can also ensure that a project's aggregates
 * exist, check project consistency, and report which of the requested projects are archived, each
 * through its own request or response types.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectConsistencyChecks;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectRepository : ISerialWriteAccessRepository<Project>
    {
        EnsureProjectAggregatesExistResponse EnsureProjectAggregatesExist(Guid projectId);
        ProjectConsistencyCheckResultDto CheckProjectConsistency(ProjectConsistencyCheckRequestDto request);
        CheckIfProjectsAreArchivedResponse CheckIfProjectsAreArchived(CheckIfProjectsAreArchivedRequest request);
    }
}
