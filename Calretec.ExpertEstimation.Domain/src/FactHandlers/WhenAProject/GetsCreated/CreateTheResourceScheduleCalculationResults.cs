/*
 * Creates an empty ResourceScheduleCalculationResults aggregate for a newly created project and
 * adds it to its repository. Handle extracts the project id from the ProjectCreated fact and
 * passes it to Create. Create is public, so the aggregate can also be made from a Guid without a
 * fact.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(ResourceScheduleCalculationResults))]
	public class CreateTheResourceScheduleCalculationResults
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Repository for ResourceScheduleCalculationResults, readonly and assigned only in the
        /// constructor.
        /// </summary>
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="resourceScheduleCalculationResultsRepository"></param>
        public CreateTheResourceScheduleCalculationResults(IUnitOfWork unitOfWork, IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository) : base(unitOfWork)
		{
            // Stored as given; a null value surfaces as a NullReferenceException on the first Add.
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Only fact.Project.Id is used; both fact and Project must be non-null.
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
            // A new ResourceScheduleCalculationResults is added on every call, with no check for
            // existing results for this project id. The handler's UnitOfWork is passed with it.
            _resourceScheduleCalculationResultsRepository.Add(new ResourceScheduleCalculationResults(projectId), UnitOfWork);
        }
		#endregion
	}
}
