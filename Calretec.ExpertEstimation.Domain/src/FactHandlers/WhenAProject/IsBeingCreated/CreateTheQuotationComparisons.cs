/*
 * Creates the QuotationComparisons aggregate for a new project, turning each ProjectBeingCreated
 * fact into a Create call with its ProjectId.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(QuotationComparisons))]
    public class CreateTheQuotationComparisons : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        /// <summary>
        /// Stores the aggregate that Create builds; the repository interface name is singular while
        /// the aggregate name is plural, and both are used as declared.
        /// </summary>
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;

        public CreateTheQuotationComparisons(
            IUnitOfWork unitOfWork,
            IQuotationComparisonRepository quotationComparisonRepository
        ) : base(unitOfWork)
        {
            _quotationComparisonRepository = quotationComparisonRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Builds QuotationComparisons from the project id alone and adds it with the base
            // class's UnitOfWork.
            _quotationComparisonRepository.Add(new QuotationComparisons(projectId), UnitOfWork);
        }
    }

}
