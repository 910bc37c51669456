namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Quotation comparison quote calculation result interface.
    /// </summary>
    public interface IQuotationComparisonQuoterCalculationResult : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the results of the calculation of the independent cost estimate associated to this quoter.
        /// </summary>
        ICostEstimateCalculationResult CostEstimateCalculationResult { get; }

        /// <summary>
        /// Gets the quote line results for each quote line on the quotation.
        /// </summary>
        IEnumerable<IQuoteLineCalculationResult> QuoteLineCalculationResults { get; }

        /// <summary>
        /// Gets the total of the quote lines for this quoter.
        /// </summary>
        decimal QuoteTotal { get; }

        /// <summary>
        /// Gets the percentage difference between the quote lines and the independent cost estimate total.
        /// </summary>
        decimal PercentDifference { get; }

        /// <summary>
        /// Gets the ranking of the quoter based on total.
        /// </summary>
        int Rank { get; }

        /// <summary>
        /// Gets the status of the quoter.
        /// </summary>
        string Status { get; }

        /// <summary>
        /// Gets or sets the calculated total of the quoter.
        /// </summary>
        decimal CalculatedTotal { get; set; }
    }
}
