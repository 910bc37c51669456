/*
 * Creates an empty DirectCostSchedule for a newly created project and adds it to the direct cost
 * schedule repository. Handle extracts the project id from the ProjectCreated fact and calls
 * Create with it. Because Create is public and needs only a Guid, the aggregate can also be
 * created without a fact.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(DirectCostSchedule))]
	public class CreateTheDirectCostSchedule
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Receives each new DirectCostSchedule. It is readonly and set only by the constructor.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="directCostScheduleRepository"></param>
        public CreateTheDirectCostSchedule(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository) : base(unitOfWork)
		{
            // Not checked for null; a missing repository shows up when Create calls Add.
            _directCostScheduleRepository = directCostScheduleRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Throws NullReferenceException if the fact or its Project is null.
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
            // Adds a new schedule on every call without looking for one already stored for this
            // project id. It passes the UnitOfWork inherited from EventHandlerBase.
            _directCostScheduleRepository.Add(new DirectCostSchedule(projectId), UnitOfWork);
        }
		#endregion
	}
}
