/*
 * Creates an empty MarginSettings aggregate for a newly created project and adds it to the margin
 * settings repository. Handle takes the project id from the ProjectCreated fact and passes it to
 * Create. Create is public and works from the id alone.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(MarginSettings))]
	public class CreateTheMargins
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Typed as IMarginSettingsRepository; the only object it receives here is a
        /// MarginSettings.
        /// </summary>
        private readonly IMarginSettingsRepository _settingsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="settingsRepository"></param>
        public CreateTheMargins(IUnitOfWork unitOfWork, IMarginSettingsRepository settingsRepository) : base(unitOfWork)
		{
            // Assigned once with no null check.
            _settingsRepository = settingsRepository;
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
            // Adds unconditionally, without checking for existing margin settings for this project
            // id. The handler's UnitOfWork is passed with the new aggregate.
            _settingsRepository.Add(new MarginSettings(projectId), UnitOfWork);
        }
		#endregion
	}
}
