/*
 * Removes a project's item notes when a ProjectDeleted fact arrives, by passing the fact's project
 * id and the shared unit of work to the item notes repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheItemNotes : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IItemNotesRepository _itemNotesRepository;

        public DeleteTheItemNotes(IUnitOfWork unitOfWork, IItemNotesRepository itemNotesRepository)
            : base(unitOfWork)
        {
            _itemNotesRepository = itemNotesRepository;
        }

        /// <summary>
        /// Keyed only by ProjectId; no other field of the fact is read.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _itemNotesRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
