/*
 * Creates a ResourceSchedule for a newly created project and adds it to the resource schedule
 * repository. Handle takes the project id from the ProjectCreated fact and passes it to Create.
 * Create is public and can also build the schedule from an id alone.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(ResourceSchedule))]
	public class CreateTheResourceSchedule
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Receives each new ResourceSchedule; readonly after the constructor.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="resourceScheduleRepository"></param>
        public CreateTheResourceSchedule(IUnitOfWork unitOfWork, IResourceScheduleRepository resourceScheduleRepository) : base(unitOfWork)
		{
            // A null repository is not rejected here and fails only when Create runs.
            _resourceScheduleRepository = resourceScheduleRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // A null fact or Project throws before the schedule is created.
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
            // Unlike the other aggregates built on project creation, the constructor gets a second
            // argument, true, whose effect lies in ResourceSchedule. The schedule is added with
            // the handler's UnitOfWork and without checking for an existing one.
            _resourceScheduleRepository.Add(new ResourceSchedule(projectId, true), UnitOfWork);
        }
		#endregion
	}
}
