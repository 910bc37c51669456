/*
 * Creates an empty CashFlowResults aggregate for a newly created project and adds it to its
 * repository. Handle takes the project id from the ProjectCreated fact and passes it to Create.
 * Create is public, so the same creation can also run from a project id alone, without a fact.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(CashFlowResults))]
	public class CreateCashFlowScenarioResult
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Receives the new CashFlowResults. It is set once in the constructor and cannot be
        /// reassigned.
        /// </summary>
        private readonly ICashFlowResultsRepository _cashFlowResultsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="cashFlowResultsRepository"></param>
        public CreateCashFlowScenarioResult(IUnitOfWork unitOfWork, ICashFlowResultsRepository cashFlowResultsRepository) : base(unitOfWork)
		{
            // No null check is made, so a null repository only fails when Create runs.
            _cashFlowResultsRepository = cashFlowResultsRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Only the project's id is read. A null fact, or a fact whose Project is null, throws
            // NullReferenceException before anything is added.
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
            // Adds unconditionally, with no check for an existing CashFlowResults for this project
            // id. It passes the UnitOfWork from EventHandlerBase so the addition joins the
            // handler's unit of work.
            _cashFlowResultsRepository.Add(new CashFlowResults(projectId), UnitOfWork);
        }
		#endregion
	}
}
