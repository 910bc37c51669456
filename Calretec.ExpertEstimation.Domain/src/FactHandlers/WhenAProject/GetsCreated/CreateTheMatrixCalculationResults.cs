/*
 * Creates an empty MatricesCalculationResults aggregate for a newly created project and adds it to
 * its repository. Handle hands the project id from the ProjectCreated fact to Create. Create is
 * public, so the aggregate can also be made from a Guid without a fact.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(MatricesCalculationResults))]
	public class CreateTheMatrixCalculationResults
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Repository for MatricesCalculationResults, readonly and set only in the constructor.
        /// </summary>
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="matricesCalculationResultsRepository"></param>
        public CreateTheMatrixCalculationResults(IUnitOfWork unitOfWork, IMatricesCalculationResultsRepository matricesCalculationResultsRepository) : base(unitOfWork)
		{
            // Stored as given; a null repository fails only when Add is reached.
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Only the project id is read from the fact; both fact and Project must be non-null.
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
            // A new MatricesCalculationResults is built from the id and added on every call, with
            // no check for existing results. The handler's UnitOfWork is passed alongside.
            _matricesCalculationResultsRepository.Add(new MatricesCalculationResults(projectId), UnitOfWork);
        }
		#endregion
	}
}
