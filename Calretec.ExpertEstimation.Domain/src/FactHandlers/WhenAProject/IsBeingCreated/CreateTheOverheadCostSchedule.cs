/*
 * Creates an empty OverheadCostSchedule for a new project: Handle receives the ProjectBeingCreated
 * fact and forwards its ProjectId to Create, which builds the aggregate and adds it through the
 * repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// Tells which aggregate type this creator produces, alongside the ICreateAnAggregate contract
    /// it implements.
    /// </summary>
    [AggregateCreator(typeof(OverheadCostSchedule))]
    public class CreateTheOverheadCostSchedule : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public CreateTheOverheadCostSchedule(
            IUnitOfWork unitOfWork,
            IOverheadCostScheduleRepository overheadCostScheduleRepository
        ) : base(unitOfWork)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Public through ICreateAnAggregate, so it can also be called with a bare project id and
        /// no fact; it looks nothing up first, so what a second call for the same id does is left
        /// to the repository.
        /// </summary>
        public void Create(Guid projectId)
        {
            _overheadCostScheduleRepository.Add(new OverheadCostSchedule(projectId), UnitOfWork);
        }
    }
}
