using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the resource calculation sheet calculation results.
    /// </summary>
    public class ClearTheResourceCalculationSheetCalculationResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheResourceCalculationSheetCalculationResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheResourceCalculationSheetCalculationResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // Replaces the resource calculation sheet results with a new empty aggregate keyed by
            // the project id.
            UnitOfWork.Update(new ResourceCalculationSheetCalculationResults(id));
        }

        #endregion
    }
}
