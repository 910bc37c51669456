using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the quotation comparison calculation results.
    /// </summary>
    public class ClearTheQuotationComparisonCalculationResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheQuotationComparisonCalculationResults with the specified
        /// parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheQuotationComparisonCalculationResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ClearWhenProjectGetsArchivedHandlerBase

        /// <summary>
        /// Handles the specified fact.
        /// </summary>
        /// <param name="id">Represents the project id.</param>
        public override void Handle(Guid id)
        {
            // The quotation comparison calculation results are overwritten by a new empty
            // aggregate keyed by the project id.
            UnitOfWork.Update(new QuotationComparisonCalculationResults(id));
        }

        #endregion
    }
}
