using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the cash flow scenarios.
    /// </summary>
    public class ClearTheCashFlowScenarios : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheCashFlowScenarios with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheCashFlowScenarios(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // The stored cash flow scenarios are overwritten by a new empty aggregate keyed by the
            // project id.
            UnitOfWork.Update(new CashFlowScenarios(id));
        }

        #endregion
    }
}
