/*
 * Deletes the quotation comparisons of a deleted project by forwarding the ProjectDeleted fact's
 * ProjectId and the shared unit of work to the quotation comparison repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheQuotationComparisons : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;

        /// <summary>
        /// The unit of work goes to EventHandlerBase; only the repository is stored here.
        /// </summary>
        public DeleteTheQuotationComparisons(IUnitOfWork unitOfWork, IQuotationComparisonRepository quotationComparisonRepository)
            : base(unitOfWork)
        {
            _quotationComparisonRepository = quotationComparisonRepository;
        }

        public void Handle(ProjectDeleted fact) => _quotationComparisonRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
