/*
 * Creates an empty SpreadGroups aggregate for a newly created project and adds it to the spread
 * groups repository. Handle reduces the ProjectCreated fact to its project id and calls Create.
 * Create is public and works from the id alone.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(SpreadGroups))]
	public class CreateTheSpreadGroups
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Destination for the new SpreadGroups, set once in the constructor.
        /// </summary>
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="spreadGroupsRepository"></param>
        public CreateTheSpreadGroups(IUnitOfWork unitOfWork, ISpreadGroupsRepository spreadGroupsRepository) : base(unitOfWork)
		{
            // No null check is made on the repository.
            _spreadGroupsRepository = spreadGroupsRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // A null fact or Project throws NullReferenceException here.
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
            // Adds a new SpreadGroups each time, without looking for one already stored for the
            // project id. The UnitOfWork inherited from EventHandlerBase is passed along.
            _spreadGroupsRepository.Add(new SpreadGroups(projectId), UnitOfWork);
        }
		#endregion
	}
}
