/*
 * When a project is deleted, removes its id from the linked projects of each project that links to
 * it. Each affected project is loaded for write in the handler's unit of work and edited. A
 * LinkedProjectsChanged fact is then raised for that project.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteProjectLinks : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IProjectRepository _projectRepository;

        public DeleteProjectLinks(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, IProjectRepository projectRepository) : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _projectRepository = projectRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // For example, if projects A and B both link to the deleted project, the loop runs
            // twice. It loads, edits and raises one fact for each of them.
            foreach (var afectedProject in _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId))
            {
                var project = _projectRepository.GetForWrite(afectedProject, UnitOfWork);
                project.LinkedProjects.Remove(fact.ProjectId);
                // The fact gets an empty first array and an array whose only entry is the deleted
                // project's id.
                DomainFacts.Raise(new LinkedProjectsChanged(project.Id, new Guid[] { }, new[] { fact.ProjectId }));
            }
        }
    }
}
