using System;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the overhead cost schedule calculation results.
    /// </summary>
    public class ClearTheOverheadCostScheduleCalculationResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheOverheadCostScheduleCalculationResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheOverheadCostScheduleCalculationResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ClearWhenProjectGetsArchivedHandlerBase

        public override void Handle(Guid id)
        {
            // Replaces the overhead cost schedule calculation results with a new empty aggregate
            // keyed by the project id.
            UnitOfWork.Update(new OverheadCostScheduleCalculationResults(id));
        }

        #endregion
    }
}
