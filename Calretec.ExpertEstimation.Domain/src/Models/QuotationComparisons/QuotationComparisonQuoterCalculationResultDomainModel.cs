/*
 * Collects the comparison results for one quoter: its percentage difference, rank, status, quote
 * and calculated totals, the independent cost estimate result, and one result per quote line. It
 * can be built with just an Id and have lines appended through AddQuoteLineCalculationResult, or
 * filled all at once by the full constructor.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public class QuotationComparisonQuoterCalculationResultDomainModel : IQuotationComparisonQuoterCalculationResultDomainModel
    {
        public QuotationComparisonQuoterCalculationResultDomainModel(Guid id)
        {
            Id = id;
        }

        public QuotationComparisonQuoterCalculationResultDomainModel(
            Guid id, 
            decimal percentageDifference, 
            int rank,
            string status, 
            decimal quoteTotal, 
            decimal calculatedTotal,
            ICostEstimateCalculationResultDomainModel independentCostEstimateCalculationResult,
            IEnumerable<IQuotationComparisonQuoteLineCalculationResultDomainModel> quoteLineCalculationResults)
            :this(id)
        {
            // Chains to the Id constructor for the Id. The line list already exists from its field
            // initializer, and AddRange throws if quoteLineCalculationResults is null.
            PercentageDifference = percentageDifference;
            Rank = rank;
            Status = status;
            QuoteTotal = quoteTotal;
            CalculatedTotal = calculatedTotal;
            IndependentCostEstimateCalculationResult = independentCostEstimateCalculationResult;
            _quoteLineCalculationResults.AddRange(quoteLineCalculationResults);
        }

        public Guid Id { get;}

        public decimal PercentageDifference { get; set; }

        public int Rank { get; set; }

        public string Status { get; set; }

        public decimal QuoteTotal { get; set; }
        public decimal CalculatedTotal { get; set; }

        public ICostEstimateCalculationResultDomainModel IndependentCostEstimateCalculationResult { get; set; }

        /// <summary>
        /// Returns the backing list itself, not a copy, so results added later show up here. Adding
        /// while a caller is enumerating makes that enumeration throw.
        /// </summary>
        public IEnumerable<IQuotationComparisonQuoteLineCalculationResultDomainModel> QuoteLineCalculationResults => _quoteLineCalculationResults;
        public void AddQuoteLineCalculationResult(IQuotationComparisonQuoteLineCalculationResultDomainModel newLineCalculationResult)
        {
            _quoteLineCalculationResults.Add(newLineCalculationResult);
        }

        // PRIVATE MEMBERS

        private readonly List<IQuotationComparisonQuoteLineCalculationResultDomainModel> _quoteLineCalculationResults = new List<IQuotationComparisonQuoteLineCalculationResultDomainModel>();
    }
}
