/*
 * Clears a project's margin settings when the project is archived, by giving the unit of work a
 * fresh MarginSettings built from the project id alone.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the margins.
    /// </summary>
    public class ClearTheMargins : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        public ClearTheMargins(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid fact)
        {
            // Nothing is loaded or checked first; Update receives a new MarginSettings that holds
            // only the id.
            UnitOfWork.Update(new MarginSettings(fact));
        }

        #endregion
    }
}
