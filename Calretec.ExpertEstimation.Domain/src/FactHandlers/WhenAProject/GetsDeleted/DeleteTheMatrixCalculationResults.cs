/*
 * Handles ProjectDeleted by deleting the matrix calculation results held for that project; the
 * only work is a single Delete call on the calculation results repository, keyed by ProjectId and
 * run with the base class's unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheMatrixCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;

        public DeleteTheMatrixCalculationResults(IUnitOfWork unitOfWork, IMatricesCalculationResultsRepository matricesCalculationResultsRepository)
            : base(unitOfWork)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        }

        /// <summary>
        /// Nothing is returned or checked here, and nothing is caught, so any exception from Delete
        /// reaches the caller.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _matricesCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
