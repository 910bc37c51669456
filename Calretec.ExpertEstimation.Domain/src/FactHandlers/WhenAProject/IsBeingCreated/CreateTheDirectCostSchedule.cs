/*
 * Adds a fresh DirectCostSchedule keyed by the new project's id to the schedule repository when a
 * ProjectBeingCreated fact arrives, using the unit of work held by the base class. Handle is a
 * thin wrapper over the public Create.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(DirectCostSchedule))]
    public class CreateTheDirectCostSchedule : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public CreateTheDirectCostSchedule(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository) : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Create adds without checking for an existing schedule, so each call yields one more.
            _directCostScheduleRepository.Add(new DirectCostSchedule(projectId), UnitOfWork);
        }
    }
}
