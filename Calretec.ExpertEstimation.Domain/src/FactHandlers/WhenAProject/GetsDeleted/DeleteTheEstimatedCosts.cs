/*
 * Handles ProjectDeleted by deleting the estimated costs held for the deleted project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheEstimatedCosts : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;

        public DeleteTheEstimatedCosts(IUnitOfWork unitOfWork, IEstimatedCostsRepository estimatedCostsRepository) : base(unitOfWork)
        {
            _estimatedCostsRepository = estimatedCostsRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The deletion is requested by project id, with the handler's unit of work passed
            // alongside.
            _estimatedCostsRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
