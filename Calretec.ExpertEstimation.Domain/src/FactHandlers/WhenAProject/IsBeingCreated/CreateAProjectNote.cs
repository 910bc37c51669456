/*
 * Sets up an empty project note aggregate while a project is being created. Handle takes the
 * ProjectBeingCreated fact and passes its ProjectId to Create. Create builds the aggregate and
 * hands it to the repository along with the unit of work shared through EventHandlerBase.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectNotesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The attribute names ProjectNote, which is the same type that Create builds, so the two must
    /// be changed together.
    /// </summary>
    [AggregateCreator(typeof(ProjectNote))]
    public class CreateAProjectNote : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IProjectNoteRepository _projectNoteRepository;
        public CreateAProjectNote(IUnitOfWork unitOfWork, IProjectNoteRepository projectNoteRepository) :
            base(unitOfWork)
        {
            _projectNoteRepository = projectNoteRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Create is public and needs only an id, so it can be called without a fact. It does not
        /// check whether a note already exists for the id, so each call passes a fresh ProjectNote
        /// to Add.
        /// </summary>
        public void Create(Guid projectId)
        {
            _projectNoteRepository.Add(new ProjectNote(projectId), UnitOfWork);
        }
    }
}
