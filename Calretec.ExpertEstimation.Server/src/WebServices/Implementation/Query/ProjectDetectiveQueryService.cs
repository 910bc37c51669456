/*
 * Reports whether a project exists by fetching the project with the requested id from the project
 * repository for reading and checking the result for null.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class ProjectDetectiveQueryService : IProjectDetectiveQueryService
    {
        private readonly IProjectRepository _projectRepository;

        public ProjectDetectiveQueryService(IProjectRepository projectRepository)
        {
            _projectRepository = projectRepository;
        }

        public ProjectDetectiveExistsResponse Exists(ProjectDetectiveExistsRequest request)
        {
            // Existence rests only on this read returning a non-null project, so any project it
            // returns counts as existing, whatever its state.
            var project = _projectRepository.GetForRead(request.ProjectId, true);
            return new ProjectDetectiveExistsResponse
            {
                Exists = project != null
            };
        }
    }
}
