/*
 * Handles ProjectDeleted by deleting the code set allocation results stored for the deleted
 * project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheCodeSetAllocationResults : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;

        public DeleteTheCodeSetAllocationResults(ICodeSetAllocationsRepository codeSetAllocationsRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The deletion is requested by project id, with the handler's unit of work passed
            // alongside.
            _codeSetAllocationsRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
