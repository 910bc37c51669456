/*
 * Represents one quoter's quote in a comparison: its quote lines, selection flags, rank, percent
 * difference and an independent cost estimate. Adding or removing a line raises a domain fact,
 * while rank, percent difference and the flags change without one. SelectedQuoteConfirmed is true
 * only while SelectedQuote is true; this holds on load and after every flag setter.
 * ResetCostEstimateLines rebuilds the whole cost estimate from DTOs.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate.QuoteDetails
{
    public class QuotationComparisonQuote : Entity, IQuotationComparisonQuote
    {
        private readonly List<QuoteLine> _quoteLines;

        public QuotationComparisonQuote(Guid quoterId)
        {
            QuoterId = quoterId;
            _quoteLines = new List<QuoteLine>();
            // A new quote starts with an empty cost estimate in Quantity mode that represents a
            // total.
            IndependentCostEstimate = new CostEstimate(CostEstimateCalculationMode.Quantity, EstimateRepresents.Total);
        }

        [JsonConstructor]
        public QuotationComparisonQuote(Guid id, Guid quoterId, bool selectedQuote, bool selectedQuoteConfirmed, 
            int rank, decimal percentDifference, IEnumerable<QuoteLine> quoteLines, 
            IUpdatableCostEstimate independentCostEstimate, bool automaticProportioning)
        {
            Id = id;
            QuoterId = quoterId;
            SelectedQuote = selectedQuote;
            // Example: a stored record with selectedQuote false and selectedQuoteConfirmed true
            // loads as not confirmed.
            SelectedQuoteConfirmed = selectedQuote && selectedQuoteConfirmed;
            Rank = rank;
            PercentDifference = percentDifference;
            _quoteLines = new List<QuoteLine>(quoteLines);
            IndependentCostEstimate = independentCostEstimate;
            AutomaticProportioning = automaticProportioning;
        }

        public Guid QuoterId { get; private set; }
        public bool SelectedQuote { get; private set; }
        public bool SelectedQuoteConfirmed { get; private set; }
        public int Rank { get; private set; }
        public decimal PercentDifference { get; private set; }

        public IEnumerable<IQuoteLine> QuoteLines { get { return _quoteLines; } }
        public IUpdatableCostEstimate IndependentCostEstimate { get; protected set; }

        public bool AutomaticProportioning { get; private set; }

        public IQuoteLine AddLine(Guid projectId, Guid resourceId, decimal rate, string currencyCode, decimal factor, decimal taxImpost, string comment, decimal percentageAllocated, decimal quoteFactor)
        {
            // A new line starts with a zero rate adjustment, empty supplier text,
            // ResourceState.System and this quote's QuoterId. The caller's resourceId becomes the
            // line's QuotationResourceId.
            var newQuoteLine = new QuoteLine(resourceId, rate, currencyCode, factor, taxImpost, comment, percentageAllocated, decimal.Zero, string.Empty, ResourceState.System, quoteFactor, QuoterId);
            _quoteLines.Add(newQuoteLine);

            DomainFacts.Raise(new QuotationComparisonQuoteLineAdded(projectId));
            return newQuoteLine;
        }

        public bool RemoveLine(Guid projectId, Guid quoteResourceId)
        {
            // Only the first line with that resource id is removed. A return of false means
            // nothing matched and no fact was raised.
            var line = _quoteLines.FirstOrDefault(q => q.QuotationResourceId == quoteResourceId);
            if (line == null) return false;

            _quoteLines.Remove(line);

            DomainFacts.Raise(new QuotationComparisonQuoteLineRemoved(projectId));
            return true;
        }

        public void SetAsSelectedQuote()
        {
            SelectedQuote = true;
            SelectedQuoteConfirmed = true;
        }

        public void SetRank(int newRank)
        {
            Rank = newRank;
        }

        public void SetPercentDifference(decimal percentDifference)
        {
            PercentDifference = percentDifference;
        }

        public void SetAsNotSelectedQuote()
        {
            SelectedQuote = false;
            SelectedQuoteConfirmed = false;
        }

        /// <summary>
        /// Has no effect unless the quote is already selected.
        /// </summary>
        public void SetAsSelectedQuoteConfirmed()
        {
            if (SelectedQuote)
            {
                SelectedQuoteConfirmed = true;
            }
        }

        /// <summary>
        /// Leaves SelectedQuote unchanged, so a quote can be selected but unconfirmed.
        /// </summary>
        public void SetAsSelectedQuoteNotConfirmed()
        {
            SelectedQuoteConfirmed = false;
        }

        public void SetAutomaticPortioned(bool automatic)
        {
            AutomaticProportioning = automatic;
        }

        public void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, ICollection<CostEstimateLineDto> lines)
        {
            // Existing lines are removed and the mode is set before any insert, so the estimate
            // ends up holding exactly the DTO lines in the given mode.
            IndependentCostEstimate.RemoveAllLines(projectId);
            IndependentCostEstimate.SetMode(mode);

            // Lines are inserted in ascending LineNumber order whatever order the collection has.
            // For example, DTOs numbered 3, 1, 2 go in as 1, 2, 3.
            foreach (var lineDto in lines.OrderBy(l => l.LineNumber))
            {
                IndependentCostEstimate.InsertLine(projectId, lineDto.Id, lineDto.LineNumber, lineDto.Name, lineDto.Quantity, lineDto.Production, lineDto.Number, lineDto.ResourceName, lineDto.MatrixItemIdentifier, lineDto.Formula, lineDto.IsExcluded, lineDto.Highlight, lineDto.IsBold, lineDto.IsUnderline, lineDto.IsItalics, lineDto.Tags);
            }

            // A single fact covers the whole rebuild and is raised only after all inserts.
            DomainFacts.Raise(new IndependentCostEstimateUpdated(projectId, this));
        }
    }
}
