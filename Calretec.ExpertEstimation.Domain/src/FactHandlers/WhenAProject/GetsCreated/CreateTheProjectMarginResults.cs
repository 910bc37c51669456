/*
 * Creates an empty MarginResults aggregate for a newly created project and adds it to the margin
 * results repository. Handle turns the ProjectCreated fact into a project id and delegates to
 * Create. Create is public and can also be called with just an id.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(MarginResults))]
	public class CreateTheProjectMarginResults
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Destination for the new MarginResults, set once in the constructor.
        /// </summary>
        private readonly IMarginResultsRepository _marginResultsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="marginResultsRepository"></param>
        public CreateTheProjectMarginResults(IUnitOfWork unitOfWork, IMarginResultsRepository marginResultsRepository) : base(unitOfWork)
		{
            // Stored without a null check.
            _marginResultsRepository = marginResultsRepository;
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
            // Adds a new MarginResults on every call, without checking for existing results for
            // the project id. The handler's UnitOfWork accompanies the addition.
            _marginResultsRepository.Add(new MarginResults(projectId), UnitOfWork);
        }
		#endregion
	}
}
