/*
 * Creates an item notes aggregate for each new project, keyed by the project's id. It adds the
 * aggregate through the item notes repository with the handler's unit of work. The ProjectCreated
 * fact and a direct Create call reach the same code.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// The attribute names ItemNotes, which Create builds and adds.
    /// </summary>
    [AggregateCreator(typeof(ItemNotes))]
    public class CreateTheItemNotes : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        /// <summary>
        /// Set once in the constructor and used only by Create.
        /// </summary>
        private readonly IItemNotesRepository _itemNotesRepository;

        public CreateTheItemNotes(IUnitOfWork unitOfWork, IItemNotesRepository itemNotesRepository) : base(unitOfWork)
        {
            _itemNotesRepository = itemNotesRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        /// <summary>
        /// Builds the aggregate from the id alone, so the new item notes start with whatever the
        /// ItemNotes constructor sets.
        /// </summary>
        public void Create(Guid projectId)
        {
            _itemNotesRepository.Add(new ItemNotes(projectId), UnitOfWork);
        }
    }
}
