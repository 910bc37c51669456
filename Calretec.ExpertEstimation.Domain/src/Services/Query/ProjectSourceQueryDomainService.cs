/*
 * Builds a ProjectSource, an id-and-name pair, either from a Project already loaded or by first
 * reading the aggregate by id. The id overload delegates to the Project overload, so both give the
 * same shape.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ProjectSourceQueryDomainService
        : DomainService
        , IProjectSourceQueryDomainService
    {
        private readonly IProjectRepository _projectRepository;

        public ProjectSourceQueryDomainService(
            IProjectRepository projectRepository)
            : base()
        {
            _projectRepository = projectRepository;
        }

        public ProjectSource GetProjectSource(Guid projectId)
        {
            var projectAggregate = _projectRepository.GetForRead(
                projectId, false);

            return GetProjectSource(projectAggregate);
        }

        /// <summary>
        /// Reads only Id and Name. The project must not be null, since both are read from it
        /// directly.
        /// </summary>
        public ProjectSource GetProjectSource(Project project)
        {
            return new ProjectSource(
                project.Id,
                project.Name);
        }
    }
}
