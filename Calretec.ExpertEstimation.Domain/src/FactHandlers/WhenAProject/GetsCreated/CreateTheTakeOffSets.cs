/*
 * Creates an empty TakeOffSets aggregate for a newly created project and adds it to the take-off
 * set repository. Handle takes the project id from the ProjectCreated fact and hands it to Create.
 * Create is public and can also be called with an id alone.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(TakeOffSets))]
	public class CreateTheTakeOffSets
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Typed as ITakeOffSetRepository; the object it receives here is a TakeOffSets.
        /// </summary>
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="takeOffSetRepository"></param>
        public CreateTheTakeOffSets(IUnitOfWork unitOfWork, ITakeOffSetRepository takeOffSetRepository) : base(unitOfWork)
		{
            // Assigned once, with no null check.
            _takeOffSetRepository = takeOffSetRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // A null fact or Project throws before anything is added.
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
            // Adds a new TakeOffSets on every call, with no check for an existing one for this
            // project id. The handler's UnitOfWork is passed with it.
            _takeOffSetRepository.Add(new TakeOffSets(projectId), UnitOfWork);
        }
		#endregion
	}
}
