/*
 * Adds a new QuotationComparisons aggregate for a project, either when a ProjectCreated fact
 * arrives or when Create is called with a bare project id. Handle only forwards fact.Project.Id to
 * Create, so both paths give the same result. The aggregate goes to the repository together with
 * the injected unit of work, so it is stored as part of that unit.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// Creates the new project's QuotationComparisons.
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
            // Nothing here checks for an existing QuotationComparisons, so each call for the same
            // project adds another one.
            _quotationComparisonRepository.Add(new QuotationComparisons(projectId), UnitOfWork);
        }
    }
}
