/*
 * Creates an empty OverheadCostScheduleCalculationResults aggregate for a newly created project
 * and adds it to its repository. Handle passes the ProjectCreated fact's project id to Create.
 * Create is public, so the same aggregate can be created from an id without a fact.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(OverheadCostScheduleCalculationResults))]
	public class CreateTheOverheadCostScheduleCalculationResults
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Repository for OverheadCostScheduleCalculationResults, assigned once in the constructor.
        /// </summary>
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="overheadCostScheduleCalculationResultsRepository"></param>
        public CreateTheOverheadCostScheduleCalculationResults(IUnitOfWork unitOfWork, IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository) : base(unitOfWork)
		{
            // Accepted without a null check, so a missing repository only shows when Add is
            // called.
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Depends only on fact.Project.Id; a null fact or Project throws
            // NullReferenceException.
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
            // Each call adds a fresh OverheadCostScheduleCalculationResults built from the id
            // alone, with no lookup for results already stored. The handler's UnitOfWork is passed
            // with it.
            _overheadCostScheduleCalculationResultsRepository.Add(new OverheadCostScheduleCalculationResults(projectId), UnitOfWork);
        }
		#endregion
	}
}
