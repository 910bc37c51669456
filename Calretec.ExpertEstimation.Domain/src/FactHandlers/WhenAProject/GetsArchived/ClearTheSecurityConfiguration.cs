using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the security configuration.
    /// </summary>
    public class ClearTheSecurityConfiguration : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheSecurityConfiguration with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheSecurityConfiguration(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ClearWhenProjectGetsArchivedHandlerBase

        /// <summary>
        /// Handles the specified fact.
        /// </summary>
        /// <param name="id">Represents the fact to handle.</param>
        public override void Handle(Guid id)
        {
            // The security configuration is considered similar to the licensing configuration. It is needed to
            // keep the security configuration when a project gets archived, so the user can continue working on the 
            // project.
        }

        #endregion
    }
}
