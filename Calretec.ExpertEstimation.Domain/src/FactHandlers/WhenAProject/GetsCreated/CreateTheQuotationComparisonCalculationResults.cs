/*
 * Sets up a quotation comparison calculation results aggregate for each newly created project.
 * Handle forwards the created project's id to Create, which constructs the aggregate from that id
 * and adds it through its repository with the handler's unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(QuotationComparisonCalculationResults))]
    public class CreateTheQuotationComparisonCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;

        public CreateTheQuotationComparisonCalculationResults(IUnitOfWork unitOfWork, IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository) : base(unitOfWork)
        {
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        /// <summary>
        /// Also reachable without a ProjectCreated fact through ICreateAnAggregate. On both paths
        /// the only input is the project id.
        /// </summary>
        public void Create(Guid projectId)
        {
            _quotationComparisonCalculationResultsRepository.Add(new QuotationComparisonCalculationResults(projectId), UnitOfWork);
        }
    }
}
