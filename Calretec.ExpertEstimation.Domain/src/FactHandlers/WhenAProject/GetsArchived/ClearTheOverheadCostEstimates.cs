using System;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the overhead cost estimates.
    /// </summary>
    public class ClearTheOverheadCostEstimates : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheOverheadCostEstimates with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheOverheadCostEstimates(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // Replaces the overhead cost estimate with a new empty aggregate for the same project
            // id.
            UnitOfWork.Update(new OverheadCostEstimateAggregate(id));
        }

        #endregion
    }
}
