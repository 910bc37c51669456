/*
 * Handles ProjectDeleted by deleting the quotation comparison calculation results for the project,
 * with one Delete call on their repository using the fact's ProjectId and the unit of work passed
 * to the base constructor.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheQuotationComparisonCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;

        public DeleteTheQuotationComparisonCalculationResults(IUnitOfWork unitOfWork, IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository)
            : base(unitOfWork)
        {
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
        }

        /// <summary>
        /// Runs without checking whether any results exist for the project.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _quotationComparisonCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
