using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(CodeSets))]
	public class CreateTheCodeSets
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Repository for the code sets aggregate, written through the handler's unit of work.
        /// </summary>
        private readonly ICodeSetRepository _codeSetRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="codeSetRepository"></param>
        public CreateTheCodeSets(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
		{
            // Stores the repository; the unit of work is held by EventHandlerBase.
            _codeSetRepository = codeSetRepository;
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
            // Adds empty code sets for the project id, with no existence check, so calling it
            // twice adds two.
            _codeSetRepository.Add(new CodeSets(projectId), UnitOfWork);
        }
		#endregion
	}
}
