using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// Creates the new project's QuotationComparisons. Its namespace is spelled
    /// QuotationComparionAggregate and is used as it stands.
    /// </summary>
    [AggregateCreator(typeof(QuotationComparisons))]
    public class CreateTheQuotationComparisons : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;

        public CreateTheQuotationComparisons(IUnitOfWork unitOfWork, IQuotationComparisonRepository quotationComparisonRepository) : base(unitOfWork)
        {
            _quotationComparisonRepository = quotationComparisonRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        /// <summary>
        /// Adds the comparisons through the unit of work; Create can also be called directly
        /// through ICreateAnAggregate.
        /// </summary>
        public void Create(Guid projectId)
        {
            _quotationComparisonRepository.Add(new QuotationComparisons(projectId), UnitOfWork);
        }
    }
}
