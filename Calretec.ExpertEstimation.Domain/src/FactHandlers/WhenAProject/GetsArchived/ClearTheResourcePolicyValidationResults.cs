using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the resource policy validation results.
    /// </summary>
    public class ClearTheResourcePolicyValidationResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheResourcePolicyValidationResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheResourcePolicyValidationResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // Stores an empty resource schedule policy validation result set under the project id,
            // replacing the stored one.
            UnitOfWork.Update(new ResourceSchedulePolicyValidationResults(id));
        }

        #endregion
    }
}
