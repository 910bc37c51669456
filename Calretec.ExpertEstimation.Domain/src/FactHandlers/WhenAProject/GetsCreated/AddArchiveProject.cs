/*
 * Handles a ProjectCreated fact by adding a new ArchiveProject, built from the created project's
 * id, to the archive projects repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    public class AddArchiveProject : EventHandlerBase, IHandle<ProjectCreated>
    {
        private readonly IArchiveProjectsRepository _archiveProjectRepository;

        public AddArchiveProject(IUnitOfWork unitOfWork, IArchiveProjectsRepository archiveProjectRepository) : base(unitOfWork)
        {
            _archiveProjectRepository = archiveProjectRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            // The archive entry is built from the project id alone, and Add receives only the
            // entity, with no unit of work argument.
            var archiveProject = new ArchiveProject(fact.Project.Id);
            _archiveProjectRepository.Add(archiveProject);
        }
    }
}
