/*
 * Creates an empty DirectCostScheduleCalculationResults aggregate for a newly created project and
 * adds it to its repository. Handle passes the id from the ProjectCreated fact to Create. Create
 * is public, so the aggregate can also be created from an id without a fact.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(DirectCostScheduleCalculationResults))]
	public class CreateTheDirectCostScheduleCalculationResults
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Repository for DirectCostScheduleCalculationResults, assigned once in the constructor
        /// and readonly afterwards.
        /// </summary>
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="directCostScheduleCalculationResultsRepository"></param>
        public CreateTheDirectCostScheduleCalculationResults(IUnitOfWork unitOfWork, IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository) : base(unitOfWork)
		{
            // Stored without a null check, so a null repository fails only on the first Add.
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Only fact.Project.Id is read; a null fact or Project throws before any aggregate is
            // built.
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
            // No lookup is made for existing results, so each call adds a new
            // DirectCostScheduleCalculationResults for the given id. The handler's UnitOfWork is
            // supplied with it.
            _directCostScheduleCalculationResultsRepository.Add(new DirectCostScheduleCalculationResults(projectId), UnitOfWork);
        }
		#endregion
	}
}
