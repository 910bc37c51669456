/*
 * Prepares the QuotationComparisonCalculationResults aggregate for a project at creation time. The
 * ProjectBeingCreated fact arrives in Handle, which passes only its ProjectId to Create; Create
 * builds the aggregate and adds it to the matching repository with the UnitOfWork held by
 * EventHandlerBase.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(QuotationComparisonCalculationResults))]
    public class CreateTheQuotationComparisonCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        /// <summary>
        /// Set once in the constructor and read only by Create.
        /// </summary>
        private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;

        public CreateTheQuotationComparisonCalculationResults(
            IUnitOfWork unitOfWork,
            IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository
        ) : base(unitOfWork)
        {
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Also reachable directly through ICreateAnAggregate with a project id, without any fact.
        /// </summary>
        public void Create(Guid projectId)
        {
            _quotationComparisonCalculationResultsRepository
                .Add(new QuotationComparisonCalculationResults(projectId), UnitOfWork);
        }
    }
}
