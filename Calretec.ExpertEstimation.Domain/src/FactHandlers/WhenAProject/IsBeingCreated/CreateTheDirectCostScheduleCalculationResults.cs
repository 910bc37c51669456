/*
 * When a project is being created, adds a DirectCostScheduleCalculationResults aggregate for its
 * id to the matching repository inside the handler's unit of work. Handle takes only ProjectId
 * from the fact and hands it to the public Create, which can also be called with an id alone.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(DirectCostScheduleCalculationResults))]
    public class CreateTheDirectCostScheduleCalculationResults : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;

        /// <summary>
        /// The unit of work is kept by the base class and reached in Create as UnitOfWork.
        /// </summary>
        public CreateTheDirectCostScheduleCalculationResults(IUnitOfWork unitOfWork,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository) :
            base(unitOfWork)
        {
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            _directCostScheduleCalculationResultsRepository.Add(
                new DirectCostScheduleCalculationResults(projectId), UnitOfWork);
        }
    }
}
