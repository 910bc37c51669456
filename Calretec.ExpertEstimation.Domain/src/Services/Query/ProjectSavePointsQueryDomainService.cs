/*
 * Fetches a project's save points by passing the project id straight to the injected save-points
 * repository; the service holds no other state.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ProjectSavePointsQueryDomainService : DomainService, IProjectSavePointsQueryDomainService
    {
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;

        public ProjectSavePointsQueryDomainService(IProjectSavePointsRepository projectSavePointsRepository)
        {
            _projectSavePointsRepository = projectSavePointsRepository;
        }

        public ProjectSavePoints GetProjectSavePoints(Guid projectId)
        {
            // Whatever the repository returns is passed back unchanged.
            return _projectSavePointsRepository.GetForRead(projectId, false);
        }
    }
}
