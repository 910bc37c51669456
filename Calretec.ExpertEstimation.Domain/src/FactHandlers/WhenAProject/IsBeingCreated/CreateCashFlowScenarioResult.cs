/*
 * Sets up the cash flow results aggregate when a project is being created. Handle pulls ProjectId
 * from the ProjectBeingCreated fact and calls Create. Create builds a CashFlowResults for that id
 * and gives it to the repository together with the unit of work from the base class.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using System;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The attribute's type is CashFlowResults, the type Create builds, even though the class name
    /// speaks of a scenario result.
    /// </summary>
    [AggregateCreator(typeof(CashFlowResults))]
    public class CreateCashFlowScenarioResult : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly ICashFlowResultsRepository _cashFlowResultsRepository;
        public CreateCashFlowScenarioResult(IUnitOfWork unitOfWork, ICashFlowResultsRepository cashFlowResultsRepository) :
            base(unitOfWork)
        {
            _cashFlowResultsRepository = cashFlowResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Create can be called directly with any project id, and it makes no check for an existing
        /// aggregate before Add.
        /// </summary>
        public void Create(Guid projectId)
        {
            _cashFlowResultsRepository.Add(new CashFlowResults(projectId), UnitOfWork);
        }
    }
}
