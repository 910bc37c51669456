using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the cash flow resource usages.
    /// </summary>
    public class ClearTheCashFlowResourceUsageResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheCashFlowResourceUsageResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheCashFlowResourceUsageResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ClearWhenProjectGetsArchivedHandlerBase

        public override void Handle(Guid id)
        {
            // Writing a new empty aggregate under the project id overwrites the stored cash flow
            // resource usage results, so no read is needed first.
            UnitOfWork.Update(new CashFlowResourceUsageResults(id));
        }

        #endregion
    }
}
