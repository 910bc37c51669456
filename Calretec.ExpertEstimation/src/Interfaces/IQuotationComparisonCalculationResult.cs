namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Quotation comparison calculation result interface.
    /// </summary>
    public interface IQuotationComparisonCalculationResult : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the enumerable of Quotation Comparison Quote Calculation Results.
        /// </summary>
        IEnumerable<IQuotationComparisonQuoterCalculationResult> Results { get; }

        /// <summary>
        /// Gets the current status of the quotation.
        /// </summary>
        string Status { get; }

        /// <summary>
        /// Gets the name of the quoter selected from this quotation.
        /// </summary>
        string SelectedQuoterName { get; }

        /// <summary>
        /// Gets the total of the quote line for the selected quotation.
        /// </summary>
        decimal? SelectedQuoterTotal { get; }

        /// <summary>
        /// Gets the status of the selected quote.
        /// </summary>
        string SelectedQuoterStatus { get; }

        /// <summary>
        /// Gets the percent different between the total of this quotation vs the total of the quote lines.
        /// </summary>
        decimal? SelectedQuoterPercentageDifferent { get; }
    }
}
