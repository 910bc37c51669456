/*
 * Holds one quoter in a quotation comparison: its editable details, its selection flags, its
 * calculated results and its quote lines. Lines exposes the same quote lines as rate-source fields
 * through IHaveRateSourceLines, so code that works on rate sources can read this quoter without
 * knowing its concrete type. Results and detail updates come in as DTOs and are matched to
 * existing quote lines by Id; the quoter does not add or remove lines itself. Most values can only
 * be changed through the methods here, while Status has a public setter.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison
{
    using Calretec.ExpertEstimation.Dtos.Quotations;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.QuotationComparison;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class QuotationComparisonQuoterDataModel : IHaveRateSourceLines
    {
        public QuotationComparisonQuoterDataModel(Guid id, string name, string notes, decimal quoterFactor, bool selectedQuote, bool selectedQuoteConfirmed, int rank, decimal quoteTotal, decimal percentDifference, decimal calculatedTotal, decimal independentCostEstimateValue, string status, bool automaticProportioned, IEnumerable<QuotationComparisonQuoteLineDataModel> quoteLines)
        {
            Id = id;
            Name = name;
            Notes = notes;
            QuoterFactor = quoterFactor;
            SelectedQuote = selectedQuote;
            SelectedQuoteConfirmed = selectedQuoteConfirmed;
            Rank = rank;
            QuoteTotal = quoteTotal;
            PercentDifference = percentDifference;
            CalculatedTotal = calculatedTotal;
            IndependentCostEstimateValue = independentCostEstimateValue;
            Status = status;
            AutomaticProportioned = automaticProportioned;
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not reach this model.
            QuoteLines = new List<QuotationComparisonQuoteLineDataModel>(quoteLines);
        }

        public Guid Id { get; }
        public string Name { get; private set; }
        public string Notes { get; private set; }
        public decimal QuoterFactor { get; private set; }
        public bool SelectedQuote { get; private set; }
        public bool SelectedQuoteConfirmed { get; private set; }
        public int Rank { get; private set; }
        public decimal QuoteTotal { get; private set; }
        public decimal PercentDifference { get; private set; }
        public decimal CalculatedTotal { get; private set; }
        public decimal IndependentCostEstimateValue { get; private set; }
        public string Status { get; set; }
        public bool AutomaticProportioned { get; private set; }

        public List<QuotationComparisonQuoteLineDataModel> QuoteLines { get; }
        
        /// <summary>
        /// Returns the same list instance as QuoteLines, so changes to QuoteLines are seen here as
        /// well.
        /// </summary>
        public IEnumerable<IHaveRateSourceFields> Lines => QuoteLines;

        public void SetAsNotSelected()
        {
            SelectedQuote = false;
            SelectedQuoteConfirmed = false;
        }

        public void SetAsSelected()
        {
            SelectedQuote = true;
            SelectedQuoteConfirmed = true;
        }

        /// <summary>
        /// Clears only the confirmation and leaves SelectedQuote as it is; a quoter that was
        /// selected stays selected but unconfirmed.
        /// </summary>
        public void SetAsSelectedNotConfirmed()
        {
            SelectedQuoteConfirmed = false;
        }

        /// <summary>
        /// Sets only the confirmation; it does not set SelectedQuote, so it is meaningful only on a
        /// quoter that is already selected.
        /// </summary>
        public void SetAsSelectedConfirmed()
        {
            SelectedQuoteConfirmed = true;
        }
        
        /// <summary>
        /// Copies the quoter-level figures first, then hands each line result to the quote line
        /// with the same Id. A result whose Id matches no line is skipped. If two lines share an
        /// Id, SingleOrDefault throws InvalidOperationException, so line ids need to be unique
        /// within a quoter.
        /// </summary>
        public void UpdateResults(QuotationComparisonQuoterResultDto quoterResult)
        {
            Status = quoterResult.Status;
            CalculatedTotal = quoterResult.CalculatedTotal;
            PercentDifference = quoterResult.PercentageDifference;
            QuoteTotal = quoterResult.QuoteTotal;
            Rank = quoterResult.Rank;
            IndependentCostEstimateValue = quoterResult.IndependentCostEstimateValue;

            foreach (var quoteLineResult in quoterResult.QuoteLineResults)
            {
                QuoteLines.SingleOrDefault(ql => ql.Id == quoteLineResult.Id)?.UpdateResult(quoteLineResult);
            }
        }

        public void SetName(string updatedName)
        {
            Name = updatedName;
        }

        public void SetNotes(string updatedNotes)
        {
            Notes = updatedNotes;
        }

        public void SetQuoterFactor(decimal updatedQuoterFactor)
        {
            QuoterFactor = updatedQuoterFactor;
        }

        /// <summary>
        /// Sets the automatic proportioning flag and then updates the details of each matching
        /// quote line, matched by Id in the same way as UpdateResults: unknown ids are ignored and
        /// duplicate line ids throw.
        /// </summary>
        public void UpdateQuoterDetails(QuoterDto value)
        {
            AutomaticProportioned = value.AutomaticProportioning;
            foreach (var quoteLineDto in value.QuoteLines)
            {
                QuoteLines.SingleOrDefault(quoteLine => quoteLine.Id == quoteLineDto.Id)?.UpdateDetails(quoteLineDto);
            }
        }
    }
}
