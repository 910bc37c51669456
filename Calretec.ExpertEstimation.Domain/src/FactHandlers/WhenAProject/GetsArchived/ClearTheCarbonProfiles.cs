using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the carbon profiles.
    /// </summary>
    public sealed class ClearTheCarbonProfiles : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheCarbonProfiles with the specified
        /// parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheCarbonProfiles(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ClearWhenProjectGetsArchivedHandlerBase

        public override void Handle(Guid projectId)
        {
            // A new empty profile set replaces the stored one; it is given a fresh Guid as well as
            // the project id, so every archive stores a different second id.
            UnitOfWork.Update(new CarbonProfiles(projectId, Guid.NewGuid()));
        }

        #endregion
    }
}
