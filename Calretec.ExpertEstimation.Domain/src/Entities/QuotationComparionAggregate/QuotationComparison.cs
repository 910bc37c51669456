/*
 * Represents one named quotation comparison, which owns a list of quoters and a set of quote
 * details. Each change goes through a method that updates the owned list or details and then
 * raises a domain fact with the caller's project id. Name and description setters raise nothing
 * when the value is unchanged. Removing a quoter also removes that quoter's quotes before the fact
 * is raised.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate {

    using System;
    using System.Linq;
    using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
    using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
    using Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate.QuoteDetails;
    using Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate.Quoters;
    using Calretec.ExpertEstimation.Interfaces;
    using Newtonsoft.Json;

    public class QuotationComparison : Entity, IQuotationComparison {
        readonly QuotationComparisonQuoterList _quotationComparisonQuoterList = new QuotationComparisonQuoterList();
        readonly QuotationComparisonDetails _quotationComparisonDetails = new QuotationComparisonDetails();

        public QuotationComparison(string name, string description) {
            Name = name;
            Description = description;
            // Each new comparison gets a fresh lock id; the JSON constructor replaces it with the
            // stored one.
            ResourceLockId = Guid.NewGuid();
            _quotationComparisonQuoterList = new QuotationComparisonQuoterList();
            _quotationComparisonDetails = new QuotationComparisonDetails();
        }

        /// <summary>
        /// Chains to the basic constructor, which makes a new lock id and empty collections, then
        /// overwrites them with the stored values. A null stored list or details object falls back
        /// to an empty one.
        /// </summary>
        [JsonConstructor]
        public QuotationComparison(string name, string description, Guid resourceLockId, QuotationComparisonQuoterList quotationComparisonQuoterList, QuotationComparisonDetails quotationComparisonDetails)
            : this(name, description) {
            _quotationComparisonDetails = quotationComparisonDetails ?? new QuotationComparisonDetails();
            _quotationComparisonQuoterList = quotationComparisonQuoterList ?? new QuotationComparisonQuoterList();
            ResourceLockId = resourceLockId;
        }

        public string Name { get; protected set; }

        public string Description { get; protected set; }

        public Guid ResourceLockId { get; protected set; }

        public IQuotationComparisonQuoterList QuotationComparisonQuoterList { get { return _quotationComparisonQuoterList; } }

        public IQuotationComparisonDetails QuotationComparisonDetails { get { return _quotationComparisonDetails; } }

        public void SetName(Guid projectId, string name) {
            // Uses ordinal string equality, so a change of case alone still counts as a change and
            // raises the fact.
            if (Name == name) return;
            Name = name;
            DomainFacts.Raise(new QuotationComparisonNameChanged(projectId, this));
        }

        public void SetDescription(Guid projectId, string description) {
            if (Description == description) return;
            Description = description;
            DomainFacts.Raise(new QuotationComparisonDescriptionChanged(projectId, this));
        }

        public IQuoter AddQuoter(Guid projectId, string name, string notes, decimal quoterFactor) {
            var quoter = _quotationComparisonQuoterList.AddQuoter(name, notes, quoterFactor);
            DomainFacts.Raise(new QuotationComparisonQuoterAdded(projectId, quoter));
            return quoter;
        }

        /// <summary>
        /// Keeps the given id instead of creating a new one, and raises the same added fact as a
        /// normal add.
        /// </summary>
        public IQuoter ReinsertQuoter(Guid projectId, Guid id, string name, string notes, decimal quoterFactor) {
            var quoter = _quotationComparisonQuoterList.ReinsertQuoter(id, name, notes, quoterFactor);
            DomainFacts.Raise(new QuotationComparisonQuoterAdded(projectId, quoter));
            return quoter;
        }

        public void RemoveQuoter(Guid projectId, Guid quoterId) {
            var quoter = _quotationComparisonQuoterList.RemoveQuoter(quoterId);
            // An unknown quoter id removes nothing and raises no fact.
            if (quoter == null) return;
            // Clears that quoter's quotes so no quote is left pointing to a removed quoter.
            _quotationComparisonDetails.RemoveQuote(projectId, quoterId);

            DomainFacts.Raise(new QuotationComparisonQuoterRemoved(projectId, quoter));
        }

        public QuotationComparisonQuote AddQuote(Guid projectId, Guid quoterId) {
            var quote = _quotationComparisonDetails.AddQuote(quoterId);
            DomainFacts.Raise(new QuotationComparisonQuoteAdded(projectId, quote));
            return quote;
        }

        /// <summary>
        /// Both lookups use First, so this throws if no quote is currently selected or if the
        /// quoter has no quote. The old quote is deselected before the new one is looked up, so a
        /// throw on the second lookup leaves no quote selected. Passing the current quoter
        /// deselects and then reselects the same quote.
        /// </summary>
        public void ResetSelectedQuoter(Guid projectId, Guid quoterId) {
            var selectedQuote = QuotationComparisonDetails.Quotes.First(q => q.SelectedQuote);
            selectedQuote.SetAsNotSelectedQuote();

            var newSelectedQuote = QuotationComparisonDetails.Quotes.First(q => q.QuoterId == quoterId);
            newSelectedQuote.SetAsSelectedQuote();

            DomainFacts.Raise(new QuotationComparisonSelectedQuoterUpdated(projectId));
        }
    }
}
