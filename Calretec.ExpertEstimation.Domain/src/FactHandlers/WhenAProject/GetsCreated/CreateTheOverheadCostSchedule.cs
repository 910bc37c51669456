/*
 * Creates an empty OverheadCostSchedule for a newly created project and adds it to the overhead
 * cost schedule repository. Handle extracts the project id from the ProjectCreated fact and calls
 * Create with it. Create is public and needs nothing but that id.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(OverheadCostSchedule))]
	public class CreateTheOverheadCostSchedule
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Receives each new OverheadCostSchedule; readonly after construction.
        /// </summary>
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="overheadCostScheduleRepository"></param>
        public CreateTheOverheadCostSchedule(IUnitOfWork unitOfWork, IOverheadCostScheduleRepository overheadCostScheduleRepository) : base(unitOfWork)
		{
            // No null check; a null repository surfaces on the first Create.
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // A null fact or a fact with a null Project throws before anything is added.
            Create(fact.Project.Id);
        }
        #endregion

        #region Aggregate handling

        /// <summary>
        /// Creates the aggregate for the given project.
        /// </summary>
        /// <param name="projectId"></param>
        public void Create(Guid projectId)
        {
            // The schedule is added without checking whether one already exists for the project
            // id. The UnitOfWork from EventHandlerBase goes with it.
            _overheadCostScheduleRepository.Add(new OverheadCostSchedule(projectId), UnitOfWork);
        }
		#endregion
	}
}
