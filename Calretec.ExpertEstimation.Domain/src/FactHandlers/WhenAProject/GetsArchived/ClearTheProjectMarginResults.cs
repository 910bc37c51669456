using System;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the project margin results.
    /// </summary>
    public class ClearTheProjectMarginResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheProjectMarginResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheProjectMarginResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // The project's margin results are overwritten by a new empty aggregate.
            UnitOfWork.Update(new MarginResults(id));
        }

        #endregion
    }
}
