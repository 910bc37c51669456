/*
 * Sets up the OverheadCostScheduleCalculationResults aggregate for a project as it is being
 * created, by turning the ProjectBeingCreated fact into a call to Create with the fact's
 * ProjectId.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(OverheadCostScheduleCalculationResults))]
    public class CreateTheOverheadCostScheduleCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        /// <summary>
        /// Injected through the constructor; Create uses it together with the UnitOfWork inherited
        /// from EventHandlerBase.
        /// </summary>
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;

        public CreateTheOverheadCostScheduleCalculationResults(
            IUnitOfWork unitOfWork,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository
        ) : base(unitOfWork)
        {
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // The new aggregate is built from the project id alone, and the repository receives
            // the same UnitOfWork the base class was constructed with.
            _overheadCostScheduleCalculationResultsRepository.Add(new OverheadCostScheduleCalculationResults(projectId), UnitOfWork);
        }
    }
}
