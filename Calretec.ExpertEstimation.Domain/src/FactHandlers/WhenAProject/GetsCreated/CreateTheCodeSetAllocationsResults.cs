/*
 * Creates an empty CodeSetAllocationsResult for a newly created project and adds it through the
 * code set allocations repository. Handle pulls the project id from the ProjectCreated fact and
 * hands it to Create. Create is public and can also be invoked directly with an id.
 */
using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(CodeSetAllocationsResult))]
	public class CreateTheCodeSetAllocationsResults
        : EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Repository typed as ICodeSetAllocationsRepository; the object it receives here is a
        /// CodeSetAllocationsResult.
        /// </summary>
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="codeSetAllocationsRepository"></param>
        public CreateTheCodeSetAllocationsResults(IUnitOfWork unitOfWork, ICodeSetAllocationsRepository codeSetAllocationsRepository) : base(unitOfWork)
		{
            // Assigned once; a null value is not rejected here and only fails when Create calls
            // Add.
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles ProjectCreated fact
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Nothing on the fact except the project id is used.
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
            // A new CodeSetAllocationsResult is added every time, with no check for an existing
            // one. The handler's UnitOfWork travels with the Add call so the addition joins that
            // unit of work.
            _codeSetAllocationsRepository.Add(new CodeSetAllocationsResult(projectId), UnitOfWork);
        }
		#endregion
	}
}
