/*
 * Adds a new ProjectNote, built from nothing but the project id, for each newly created project.
 * It goes through the note repository with the unit of work kept by EventHandlerBase. Handle reads
 * the created project's id and passes it to Create, which ICreateAnAggregate also exposes for
 * calls with a bare id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectNotesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(ProjectNote))]
    public class CreateAProjectNote : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IProjectNoteRepository _projectNoteRepository;

        public CreateAProjectNote(IUnitOfWork unitOfWork, IProjectNoteRepository projectNoteRepository) : base(unitOfWork)
        {
            _projectNoteRepository = projectNoteRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            _projectNoteRepository.Add(new ProjectNote(projectId), UnitOfWork);
        }
    }
}
