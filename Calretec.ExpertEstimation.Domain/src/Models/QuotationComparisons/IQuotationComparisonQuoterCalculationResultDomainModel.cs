using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    /// <summary>
    /// One quoter's result: its difference from the estimate, its rank and its line results.
    /// </summary>
    public interface IQuotationComparisonQuoterCalculationResultDomainModel : IIdentifiable
    {
        decimal PercentageDifference { get; set; }
        int Rank { get; set; }
        string Status { get; set; }
        decimal QuoteTotal { get; set; }
        decimal CalculatedTotal { get; set; }
        ICostEstimateCalculationResultDomainModel IndependentCostEstimateCalculationResult { get; set; }
        /// <summary>
        /// Read-only sequence; add line results through AddQuoteLineCalculationResult.
        /// </summary>
        IEnumerable<IQuotationComparisonQuoteLineCalculationResultDomainModel> QuoteLineCalculationResults { get; }

        void AddQuoteLineCalculationResult(IQuotationComparisonQuoteLineCalculationResultDomainModel newLineCalculationResult);
    }
}
