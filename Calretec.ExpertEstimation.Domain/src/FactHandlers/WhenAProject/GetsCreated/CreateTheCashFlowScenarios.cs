/*
 * Creates an empty CashFlowScenarios aggregate for a newly created project and adds it to the
 * scenarios repository. Handle reduces the ProjectCreated fact to the project id and delegates to
 * Create. Create is public and takes only a Guid, so it can build the aggregate without a fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(CashFlowScenarios))]
    public class CreateTheCashFlowScenarios
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Destination for the new CashFlowScenarios. It is readonly and assigned only in the
        /// constructor.
        /// </summary>
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="cashFlowScenariosRepository"></param>
        public CreateTheCashFlowScenarios(IUnitOfWork unitOfWork, ICashFlowScenariosRepository cashFlowScenariosRepository) : base(unitOfWork)
		{
            // Stored as given; a null repository surfaces as a NullReferenceException on the first
            // Create.
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Reads fact.Project.Id, so both the fact and its Project must be non-null.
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
            // Each call adds a fresh CashFlowScenarios built from the id alone, without looking
            // for one already stored. The handler's UnitOfWork is passed along with it.
            _cashFlowScenariosRepository.Add(new CashFlowScenarios(projectId), UnitOfWork);
        }
		#endregion
	}
}
