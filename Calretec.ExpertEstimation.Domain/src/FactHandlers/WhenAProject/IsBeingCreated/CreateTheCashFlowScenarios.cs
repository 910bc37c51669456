/*
 * Sets up the cash flow scenarios aggregate for a project that is being created. Handle receives
 * ProjectBeingCreated and hands its ProjectId to Create. Create builds a CashFlowScenarios for
 * that id and adds it through the repository, passing the unit of work held by EventHandlerBase.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using System;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The attribute names CashFlowScenarios, which matches the aggregate that Create builds.
    /// </summary>
    [AggregateCreator(typeof(CashFlowScenarios))]
    public class CreateTheCashFlowScenarios : EventHandlerBase,
       ICreateAnAggregate,
       IHandle<ProjectBeingCreated>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        public CreateTheCashFlowScenarios(IUnitOfWork unitOfWork, ICashFlowScenariosRepository cashFlowScenariosRepository) :
            base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Create works from the id alone, so it can be called without a fact, and it never checks
        /// for existing scenarios before Add.
        /// </summary>
        public void Create(Guid projectId)
        {
            _cashFlowScenariosRepository.Add(new CashFlowScenarios(projectId), UnitOfWork);
        }
    }
}
