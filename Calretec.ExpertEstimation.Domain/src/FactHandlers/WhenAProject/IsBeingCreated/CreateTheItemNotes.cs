/*
 * Adds an ItemNotes aggregate for a project being created to the item notes repository within the
 * unit of work. Handle passes the fact's ProjectId to the public Create, which can also be called
 * with an id directly.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ItemNotes))]
    public class CreateTheItemNotes : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IItemNotesRepository _itemNotesRepository;

        public CreateTheItemNotes(IUnitOfWork unitOfWork, IItemNotesRepository itemNotesRepository) : base(unitOfWork)
        {
            _itemNotesRepository = itemNotesRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Each call adds a new ItemNotes; nothing checks for one already there.
            _itemNotesRepository.Add(new ItemNotes(projectId), UnitOfWork);
        }
    }
}
