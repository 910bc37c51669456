/*
 * Represents one quoter in a quotation comparison: its name, notes, factor and selection flags,
 * its quote lines, and an independent cost estimate used for lines not tied to a cost estimate
 * line. Renaming, notes, factor, confirmation, cost estimate edits and line removal raise domain
 * facts through DomainFacts. Adding lines and the two selection setters raise none. The name,
 * notes and factor setters skip both the change and the fact when the value is the same.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Interfaces.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public class QuotationComparisonQuoterDomainModel: IQuotationComparisonQuoterDomainModel
    {
        private const string OriginalValuesQuoterNote = "Contains original resource rates";

        private readonly List<IQuotationComparisonQuoteLineDomainModel> _quoteLines;

        /// <summary>
        /// The original values quoter starts selected and confirmed, and IsOriginalValuesQuoter
        /// recognises it only by the calvetro name used here.
        /// </summary>
        internal static IQuotationComparisonQuoterDomainModel CreateOriginalValuesQuoter()
        {
            // The object initializer runs after the constructor, so it overrides the false
            // selection flags the constructor sets. The quoter gets a new Id, factor 1 and an
            // empty cost estimate.
            return new QuotationComparisonQuoterDomainModel("Original Values", OriginalValuesQuoterNote)
            {
                SelectedQuote = true, 
                SelectedQuoteConfirmed = true
            };
        }

        /// <summary>
        /// Repeats the body of the Guid constructor instead of chaining to it.
        /// AutomaticProportioning is left false here and in that constructor.
        /// </summary>
        public QuotationComparisonQuoterDomainModel(string name, string notes)
        {
            Id = Guid.NewGuid();
            Name = name; 
            Notes = notes;
            QuoterFactor = 1;
            SelectedQuote = false;
            SelectedQuoteConfirmed = false;
            _quoteLines = new List<IQuotationComparisonQuoteLineDomainModel>();
            IndependentCostEstimate = new CostEstimateDomainModel();
        }

        public QuotationComparisonQuoterDomainModel(string name)
            : this(Guid.NewGuid(), name, string.Empty, 1)
        {
        }

	    /// <summary>
	    /// Keeps the supplied Id, which the list's ReinsertQuoter uses to restore a quoter under a
	    /// given identity. Lines and the cost estimate still start empty.
	    /// </summary>
	    public QuotationComparisonQuoterDomainModel(Guid id, string name, string notes, decimal quoterFactor)
        {
            Id = id;
            Name = name; 
            Notes = notes;
            QuoterFactor = quoterFactor;
            SelectedQuote = false;
            SelectedQuoteConfirmed = false;
            _quoteLines = new List<IQuotationComparisonQuoteLineDomainModel>();
            IndependentCostEstimate = new CostEstimateDomainModel();
        }

        /// <remarks>This constructor is needed for relocation.</remarks>
        public QuotationComparisonQuoterDomainModel(
            Guid id, 
            string name, 
            string notes, 
            decimal quoterFactor,
            bool selectedQuote,
            bool selectedQuoteConfirmed,
            IEnumerable<IQuotationComparisonQuoteLineDomainModel> quoteLines, 
            ICostEstimateDomainModel independentCostEstimate,
            bool automaticProportioning)
        {
            Id = id;
            Name = name;
            Notes = notes;
            QuoterFactor = quoterFactor;
            SelectedQuote = selectedQuote;
            SelectedQuoteConfirmed = selectedQuoteConfirmed;
            IndependentCostEstimate = independentCostEstimate;
            AutomaticProportioning = automaticProportioning;
            // ToList copies the incoming lines, so later changes to the caller's collection do not
            // reach this quoter; a null quoteLines throws here.
            _quoteLines = quoteLines.ToList();
        }

        public string Name { get; private set; }

        public string Notes { get; private set; }

        public decimal QuoterFactor { get; private set; }

        public Guid Id { get;  }

        /// <remarks>This should only ever be set by the <see cref="IQuotationComparisonQuoterListDomainModel"/> to ensure only one quoter has 'Selected Quote' as being true.</remarks>
        public bool SelectedQuote { get; private set; }

        /// <summary>
        /// Can be false while SelectedQuote is true, after SetAsSelectedQuoteNotConfirmed.
        /// SetAsSelectedQuoteConfirmed will not make it true unless SelectedQuote already is.
        /// </summary>
        public bool SelectedQuoteConfirmed { get; private set; }

        public IEnumerable<IQuotationComparisonQuoteLineDomainModel> QuoteLines => _quoteLines;

        /// <remarks>
        /// NOT TO BE USED TO GET THE TOTALS.
        /// This is only used if the QuoteLine is not associated with a CostEstimateLine then the IndependentCostEstimate is used.
        /// It shares a 1-1 relation with the <see cref="IndependentCostEstimate"/>.
        /// Cannot be serialized using json.net (as there's a cyclic dependency between the <see cref="QuotationComparisonQuoteLineDomainModel"/> and the <see cref="CostEstimateDomainModel"/>).
        /// </remarks>
        public ICostEstimateDomainModel IndependentCostEstimate { get; private set; }
        public bool AutomaticProportioning { get; private set; }

        /// <summary>
        /// This is an exact, case-sensitive match, so renaming this quoter through RenameQuoter
        /// ends its recognition. The list's name-conflict check stops another quoter from being
        /// added under this name while the first exists.
        /// </summary>
        public bool IsOriginalValuesQuoter => Name == "Original Values";

        /// <summary>
        /// Exposes the same line objects typed as rate-source lines, whose RateItemId, RateSourceId
        /// and Rate map to the resource id, quoter id and quoter's rate.
        /// </summary>
        public IEnumerable<IHaveRateSourceFields> Lines => QuoteLines;

        public void RenameQuoter(Guid projectId, Guid comparisonId, string name)
        {
            if (Name == name) return;

            Name = name;
            DomainFacts.Raise(new QuotationComparisonQuoterNameUpdated(projectId, comparisonId, this));
        }

        public void UpdateNotes(Guid projectId, Guid comparisonId, string notes)
        {
            if (Notes == notes) return;

            Notes = notes;
            DomainFacts.Raise(new QuotationComparisonQuoterNotesUpdated(projectId, comparisonId, this));
        }

        public void UpdateFactor(Guid projectId, Guid comparisonId, decimal factor)
        {
            // Decimal equality ignores trailing zeros, so changing 1.0 to 1.00 counts as unchanged
            // and raises nothing.
            if (QuoterFactor == factor) return;

            QuoterFactor = factor;
            DomainFacts.Raise(new QuotationComparisonQuoterFactorUpdated(projectId, comparisonId, this));
        }

        /// <summary>
        /// Sets both flags at once and raises no fact; unselecting the other quoters is left to the
        /// caller.
        /// </summary>
        public void SetAsSelectedQuote()
        {
            SelectedQuote = true;
            SelectedQuoteConfirmed = true;
        }
        public void SetAsNotSelectedQuote()
        {
            SelectedQuote = false;
            SelectedQuoteConfirmed = false;
        }

        public void SetAsSelectedQuoteConfirmed(Guid projectId, Guid comparisonId)
        {
            // When the quoter is not selected, this returns without changing anything or raising a
            // fact.
            if (!SelectedQuote) return;
            SelectedQuoteConfirmed = true;
            DomainFacts.Raise(new QuotationComparisonQuoterConfirmedChanged(projectId, comparisonId, Id, true));
        }

        /// <summary>
        /// There is no guard, so the fact is raised even when the flag was already false.
        /// </summary>
        public void SetAsSelectedQuoteNotConfirmed(Guid projectId, Guid comparisonId)
        {
            SelectedQuoteConfirmed = false;
            DomainFacts.Raise(new QuotationComparisonQuoterConfirmedChanged(projectId, comparisonId, Id, false));
        }

        public void SetAutomaticPortioned(bool automatic)
        {
            AutomaticProportioning = automatic;
        }

        public void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, ICollection<CostEstimateLineDto> lines, Guid quoterId)
        {
            // Clears the estimate before inserting, so lines absent from the incoming collection
            // are dropped rather than merged.
            IndependentCostEstimate.RemoveAllLines(projectId);
            IndependentCostEstimate.SetMode(mode);

            // Lines go in by ascending LineNumber whatever order the collection has; for example,
            // numbers 3, 1, 2 are inserted as 1, 2, 3. OrderBy keeps the input order for equal
            // numbers.
            foreach (var toInsert in lines.OrderBy(l => l.LineNumber))
            {
                var line = new CostEstimateLineDomainModel(toInsert.Id, toInsert.LineNumber, toInsert.Name,
                    toInsert.Formula, toInsert.Quantity, toInsert.Production, toInsert.Number,
                    toInsert.ResourceId, toInsert.IsExcluded, false, toInsert.MatrixItemIdentifier, 
                    toInsert.Highlight, toInsert.IsBold, toInsert.IsItalics, toInsert.IsUnderlined, toInsert.Tags);
                IndependentCostEstimate.InsertLine(line);
            }

            // This fact carries the quoterId argument, whereas the two update methods below pass
            // this quoter's own Id.
            DomainFacts.Raise(new IndependentCostEstimateUpdated(projectId, this, quoterId));
        }

        public void UpdateCostEstimateLineFormulas(Guid projectId, IEnumerable<ICostEstimateLine> lines)
        {
            var dict = IndependentCostEstimate.Lines.ToDictionaryWithCapacity(item => item.Id);

            foreach (var toInsert in lines)
            {
                // Every incoming Id must already exist in the estimate. An unknown Id fails the
                // lookup and stops the loop partway, with the earlier formulas already changed.
                var line = dict[toInsert.Id];
                line.SetFormula(toInsert.Formula);
            }

            DomainFacts.Raise(new IndependentCostEstimateUpdated(projectId, this, Id));
        }

        public void UpdateCostEstimateLineResources(Guid projectId, IReadOnlyCollection<ICostEstimateLine> lines)
        {
            var dict = IndependentCostEstimate.Lines.ToDictionaryWithCapacity(item => item.Id);

            foreach (var line in lines)
            {
                var cel = dict[line.Id];
                cel.SetResource(line.ResourceId);
            }

            DomainFacts.Raise(new IndependentCostEstimateUpdated(projectId, this, Id));
        }

        /// <summary>
        /// There is no duplicate check and no fact is raised, unlike RemoveLine; it returns the
        /// same instance it was given.
        /// </summary>
        public IQuotationComparisonQuoteLineDomainModel AddLine(IQuotationComparisonQuoteLineDomainModel line)
        {
            _quoteLines.Add(line);
            return line;
        }

        public IQuotationComparisonQuoteLineDomainModel AddLine(Guid resourceId, string currencyCode, Guid quoterId)
        {
            return AddLine(new QuotationComparisonQuoteLineDomainModel(resourceId, currencyCode, quoterId));
        }

        /// <summary>
        /// Builds a line with the given rate and original values and neutral settings otherwise:
        /// factor 1, tax zero, empty comments, allocation zero and quantity factor 1.
        /// </summary>
        public IQuotationComparisonQuoteLineDomainModel AddLineForOriginalValuesQuoter(Guid resourceId, string currencyCode, Guid quoterId, decimal quotersRate, decimal originalRateAdjustment, string originalSupplier, ResourceState originalResourceState)
        {
            return AddLine(new QuotationComparisonQuoteLineDomainModel(
                Guid.NewGuid(),
                resourceId,
                quotersRate,
                currencyCode,
                1,
                decimal.Zero,
                string.Empty,
                decimal.Zero,
                quoterId,
                1,
                originalRateAdjustment,
                originalSupplier,
                originalResourceState));
        }
        /// <summary>
        /// Restores all values but assigns a fresh Guid, so the reinserted line does not keep the
        /// Id of the line it replaces.
        /// </summary>
        public IQuotationComparisonQuoteLineDomainModel ReinsertLine(Guid resourceId, decimal quotersRate, string currencyCode, decimal factor, decimal taxImpost, string comments, decimal percentageAllocated, Guid quoterId, decimal quantityFactor, decimal? originalRateAdjustment, string originalSupplier, ResourceState? originalResourceState)
        {
            return AddLine(new QuotationComparisonQuoteLineDomainModel(Guid.NewGuid(), resourceId, quotersRate, currencyCode, factor, taxImpost, comments, percentageAllocated, quoterId, quantityFactor, originalRateAdjustment, originalSupplier, originalResourceState));
        }

        public bool RemoveLine(Guid projectId, Guid quoteResourceId)
        {
            // Matches on the resource id, not the line Id. If several lines share that resource,
            // only the first is removed, and a missing one returns false with no fact.
            var target = _quoteLines.FirstOrDefault(q => q.QuotationResourceId == quoteResourceId);

            if (target == null)
                return false;

            _quoteLines.Remove(target);

            DomainFacts.Raise(new QuotationComparisonQuoteLineRemoved(projectId));

            return true;
        }
    }
}
