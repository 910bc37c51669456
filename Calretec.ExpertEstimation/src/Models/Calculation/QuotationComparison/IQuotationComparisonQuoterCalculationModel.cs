using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Models.Calculation.QuotationComparison
{
    /// <summary>
    /// Has been extracted it's own interface to allow Spreadsheet creation to be put into the core project.
    /// </summary>
    public interface IQuotationComparisonQuoterCalculationModel : IHaveRateSourceLines
    {
        /// <summary>
        /// Quoter data pulled into an interface so that spreadsheet creation can live in core.
        /// </summary>
        decimal QuoterFactor { get; }
        bool SelectedQuote { get; }
        List<QuotationComparisonQuoteLineCalculationModel> QuoteLines { get; }
        bool AutomaticProportioning { get; }
        bool SelectedQuoteConfirmed { get; }
        /// <summary>
        /// Marks the quoter that holds the resource's original values.
        /// </summary>
        bool IsOriginalValuesQuoter { get; }
    }
}
