/*
 * Holds one quoter in a quotation comparison: its factor, its selection and proportioning flags,
 * and its quote lines. Lines exposes the same quote lines through the rate-source interface, so
 * code written for any rate source can read them. IsOriginalValuesQuoter singles out one special
 * quoter by comparing its Name with a fixed string.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.QuotationComparison;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Models.Calculation.QuotationComparison
{
    public class QuotationComparisonQuoterCalculationModel : IQuotationComparisonQuoterCalculationModel
    {
        public QuotationComparisonQuoterCalculationModel(
            Guid id,
            string name,
            decimal quoterFactor,
            bool selectedQuote,
            List<QuotationComparisonQuoteLineCalculationModel> quoteLines,
            bool automaticProportioning,
            bool selectedQuoteConfirmed)
        {
            Id = id;
            Name = name;
            QuoterFactor = quoterFactor;
            SelectedQuote = selectedQuote;
            QuoteLines = quoteLines;
            AutomaticProportioning = automaticProportioning;
            SelectedQuoteConfirmed = selectedQuoteConfirmed;
        }

        public Guid Id { get; }
        public string Name { get; }
        public decimal QuoterFactor { get; }
        public bool SelectedQuote { get; }
        public List<QuotationComparisonQuoteLineCalculationModel> QuoteLines { get; }
        public bool AutomaticProportioning { get; }
        public bool SelectedQuoteConfirmed { get; }
        /// <summary>
        /// The quoter is detected by its calvetro display name, so renaming it, even by changing case,
        /// stops it being treated as the original values.
        /// </summary>
        public bool IsOriginalValuesQuoter => Name == "Original Values";
        /// <summary>
        /// Returns the QuoteLines list itself, seen as IHaveRateSourceFields, not a copy, so lines
        /// added to QuoteLines later also appear here. Each line reports its QuotationResourceId as
        /// RateItemId and its QuoterId as RateSourceId.
        /// </summary>
        public IEnumerable<IHaveRateSourceFields> Lines => QuoteLines;
    }
}
