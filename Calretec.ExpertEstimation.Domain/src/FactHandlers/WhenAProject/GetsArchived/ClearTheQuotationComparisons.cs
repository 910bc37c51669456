using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the quotation comparisons.
    /// </summary>
    public class ClearTheQuotationComparisons : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheQuotationComparisons with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheQuotationComparisons(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ClearWhenProjectGetsArchivedHandlerBase

        public override void Handle(Guid id)
        {
            // The quotation comparisons are overwritten by a new empty aggregate keyed by the
            // project id.
            UnitOfWork.Update(new QuotationComparisons(id));
        }

        #endregion
    }
}
