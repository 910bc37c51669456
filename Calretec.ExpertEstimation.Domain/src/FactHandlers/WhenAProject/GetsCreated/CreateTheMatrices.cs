using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(Matrices))]
	public class CreateTheMatrices
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Repository for the matrices aggregate, written through the handler's unit of work.
        /// </summary>
        private readonly IMatricesRepository _matricesRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="matricesRepository"></param>
        public CreateTheMatrices(IUnitOfWork unitOfWork, IMatricesRepository matricesRepository) : base(unitOfWork)
		{
            // Stores the repository; the unit of work is held by EventHandlerBase.
            _matricesRepository = matricesRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Forwards to Create so ProjectCreated and ICreateAnAggregate share one creation path.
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
            // Adds an empty matrices aggregate for the project id, with no existence check, so
            // repeated calls add duplicates.
            _matricesRepository.Add(new Matrices(projectId), UnitOfWork);
        }
		#endregion
	}
}
