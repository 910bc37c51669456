/*
 * Holds one quoter's calculated outcome within a comparison: quote total, percentage difference,
 * rank, calculated total, status, the cost estimate calculation result behind it, and the per-line
 * quote results. The id-only constructor builds a zeroed placeholder with an empty cost estimate
 * result. The full constructor stores the given values and copies the line results.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(QuotationComparisonQuoterCalculationResultSurrogate))]
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor", Justification = "Whilst we're setting our virtual members they are null so that's okay")]
    public class QuotationComparisonQuoterCalculationResult : Entity, IQuotationComparisonQuoterCalculationResult
    {
        /// <summary>
        /// Only the line results list is created here, so CostEstimateCalculationResult and Status
        /// stay null.
        /// </summary>
        public QuotationComparisonQuoterCalculationResult()
        {
            QuoteLineCalculationResults = new List<IQuoteLineCalculationResult>();
        }

        public QuotationComparisonQuoterCalculationResult(Guid id)
        {
            Id = id;
            // Quote total, difference and rank start at zero. CalculatedTotal and Status are not
            // set and keep their defaults, 0 and null.
            QuoteTotal = 0;
            PercentDifference = 0;
            Rank = 0;
            // The empty cost estimate is built from new usage objects, a null line list and two
            // zero amounts. The cast on null fixes which constructor overload receives the null.
            CostEstimateCalculationResult = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), (IEnumerable<ICostEstimateLineCalculationResult>)null, 0m, 0m);
            QuoteLineCalculationResults = new List<IQuoteLineCalculationResult>();
        }

        public QuotationComparisonQuoterCalculationResult(Guid id, decimal quoteTotal, decimal percentDifference, int rank, decimal calculatedTotal, ICostEstimateCalculationResult costEstimateCalculationResult, IEnumerable<IQuoteLineCalculationResult> quoteLineCalculationResults, string status)
        {
            Id = id;
            QuoteTotal = quoteTotal;
            PercentDifference = percentDifference;
            Rank = rank;
            CalculatedTotal = calculatedTotal;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            // Line results are copied into a new list; passing null throws ArgumentNullException
            // from the List constructor.
            QuoteLineCalculationResults = new List<IQuoteLineCalculationResult>(quoteLineCalculationResults);
            Status = status;
        }

        public decimal PercentDifference { get; private set; }

        public int Rank { get; private set; }

        public string Status { get; private set; }

        /// <summary>
        /// Unlike the other properties, CalculatedTotal has a public setter, so any caller can
        /// change it after construction.
        /// </summary>
        public decimal CalculatedTotal { get; set; }

        public decimal QuoteTotal { get; private set; }

        public ICostEstimateCalculationResult CostEstimateCalculationResult { get; private set; }

        public IEnumerable<IQuoteLineCalculationResult> QuoteLineCalculationResults { get; private set; }
    }
}
