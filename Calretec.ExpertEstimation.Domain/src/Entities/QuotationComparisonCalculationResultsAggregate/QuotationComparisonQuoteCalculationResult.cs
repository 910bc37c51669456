/*
 * Holds the calculated outcome of one quote in a quotation comparison. It stores the quote total,
 * its percentage difference, a rank, a cost estimate result and per-line results. The plain
 * constructor starts with zero figures, rank 0, a new cost estimate result and an empty line list.
 * The JSON constructor takes stored values as given. Every property has a public setter, so the
 * figures are filled in after construction.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate {

    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Interfaces;
    using Newtonsoft.Json;

    public class QuotationComparisonQuoteCalculationResult : Entity, IQuotationComparisonQuoteCalculationResult {

        /// <summary>
        /// The id is passed in, so the result keeps the id it was given.
        /// </summary>
        public QuotationComparisonQuoteCalculationResult(Guid id) {
            Id = id;
            QuoteTotal = decimal.Zero;
            PercentDifference = decimal.Zero;
            Rank = 0;
            CostEstimateCalculationResult = new CostEstimateCalculationResult();
            QuoteLineCalculationResults = new List<IQuoteLineCalculationResult>();
        }

        /// <summary>
        /// Assigns the arguments directly; a null cost estimate or line list stays null, unlike the
        /// defaults set by the plain constructor.
        /// </summary>
        [JsonConstructor]
        public QuotationComparisonQuoteCalculationResult(Guid id, decimal quoteTotal, decimal percentDifference, int rank, ICostEstimateCalculationResult costEstimateCalculationResult, List<IQuoteLineCalculationResult> quoteLineCalculationResults) {
            Id = id;
            QuoteTotal = quoteTotal;
            PercentDifference = percentDifference;
            Rank = rank;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            QuoteLineCalculationResults = quoteLineCalculationResults;
        }

        public decimal QuoteTotal { get; set; }

        public decimal PercentDifference { get; set; }

        public int Rank { get; set; }

        public ICostEstimateCalculationResult CostEstimateCalculationResult { get; set; }

        public List<IQuoteLineCalculationResult> QuoteLineCalculationResults { get; set; }
    }
}
