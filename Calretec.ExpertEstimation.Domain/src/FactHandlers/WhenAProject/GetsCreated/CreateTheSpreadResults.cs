/*
 * Creates an empty SpreadResults aggregate for a newly created project and adds it to the spread
 * results repository. Handle passes the ProjectCreated fact's project id to Create. Create is
 * public, so an id is enough to create the aggregate without a fact.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(SpreadResults))]
	public class CreateTheSpreadResults
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Receives each new SpreadResults; readonly after construction.
        /// </summary>
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="spreadResultsRepository"></param>
        public CreateTheSpreadResults(IUnitOfWork unitOfWork, ISpreadResultsRepository spreadResultsRepository) : base(unitOfWork)
		{
            // Accepted without a null check; a null repository fails on the first Add.
            _spreadResultsRepository = spreadResultsRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Requires a non-null fact with a non-null Project.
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
            // No check is made for existing spread results, so each call adds a new one for the
            // id. The handler's UnitOfWork goes with it.
            _spreadResultsRepository.Add(new SpreadResults(projectId), UnitOfWork);
        }
		#endregion
	}
}
