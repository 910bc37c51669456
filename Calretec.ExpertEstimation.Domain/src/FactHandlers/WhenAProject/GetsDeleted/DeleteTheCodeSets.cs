/*
 * Handles ProjectDeleted by deleting the code sets of the deleted project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheCodeSets : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public DeleteTheCodeSets(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The repository gets the project id together with the handler's unit of work.
            _codeSetRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
