/*
 * Creates an empty EstimatedCosts aggregate for a newly created project and adds it to the
 * estimated costs repository. Handle narrows the ProjectCreated fact to its project id and
 * delegates to Create. Create is public, so an id alone is enough to create the aggregate.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(EstimatedCosts))]
	public class CreateTheEstimatedCosts
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Destination for the new EstimatedCosts, set once in the constructor.
        /// </summary>
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="estimatedCostsRepository"></param>
        public CreateTheEstimatedCosts(IUnitOfWork unitOfWork, IEstimatedCostsRepository estimatedCostsRepository) : base(unitOfWork)
		{
            // A null repository is accepted here and only fails when Create calls Add.
            _estimatedCostsRepository = estimatedCostsRepository;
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
            // Adds a new EstimatedCosts each time, with no check for one already present for the
            // project id. The Add call carries the handler's UnitOfWork.
            _estimatedCostsRepository.Add(new EstimatedCosts(projectId), UnitOfWork);
        }
		#endregion
	}
}
