/*
 * Holds all quotation comparisons of one project, together with the quotation resources used
 * across them. Comparisons are created with a unique default name or added under a name no other
 * comparison uses, ignoring case. Resources are added after checks on names and on order numbers;
 * names are unique across the aggregate and order numbers only within one comparison. Adding or
 * removing resources also adds or removes the matching lines in every quote of the target
 * comparison. Each change raises a domain fact keyed by the aggregate's Id.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
    using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
    using Calretec.ExpertEstimation.Exceptions;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.ReInsert;
    using Newtonsoft.Json;

    public class QuotationComparisons : OneToOneAggregateOfAProject {
        /// <summary>
        /// Stores every comparison in the project.
        /// </summary>
        private readonly List<QuotationComparison> _quotationComparisons;
        /// <summary>
        /// Stores the resources of all comparisons in one list; QuoteComparisonId says which
        /// comparison each one belongs to.
        /// </summary>
        private readonly List<QuotationResource> _quotationResources;

        public QuotationComparisons(Guid projectId)
            : base(projectId) {
            _quotationComparisons = new List<QuotationComparison>();
            _quotationResources = new List<QuotationResource>();
        }

        /// <summary>
        /// Null sequences from stored data leave the lists empty rather than failing.
        /// </summary>
        [JsonConstructor]
        public QuotationComparisons(Guid projectId, IEnumerable<QuotationComparison> comparisons, IEnumerable<QuotationResource> resources)
            : this(projectId) {
            if (comparisons != null) {
                _quotationComparisons.AddRange(comparisons);
            }

            if (resources != null) {
                _quotationResources.AddRange(resources);
            }
        }

        public IEnumerable<QuotationComparison> Comparisons { get { return _quotationComparisons; } }

        public IEnumerable<QuotationResource> Resources { get { return _quotationResources; } }

        public QuotationComparison CreateQuotationComparison() {
            var names = _quotationComparisons.Select(i => i.Name).ToArray();
            const string baseName = "Quotation Comparison";
            // Passes the existing names, a current-culture ignore-case comparison and the suffix
            // format " ({0})" to the helper, and uses its result as the new name.
            var nameSuggestion = baseName.ToUniqueString(names, StringComparison.CurrentCultureIgnoreCase, " ({0})");
            var quotationComparison = new QuotationComparison(nameSuggestion, string.Empty);
            _quotationComparisons.Add(quotationComparison);
            DomainFacts.Raise(new QuotationComparisonCreated(Id, quotationComparison));
            return quotationComparison;
        }

        public void AddQuotationComparison(QuotationComparison quotationComparison) {
            // Uses the same current-culture ignore-case comparison as name generation, so names
            // that differ only in case are rejected.
            if (_quotationComparisons.Any(i => i.Name.Equals(quotationComparison.Name, StringComparison.CurrentCultureIgnoreCase))) {
                throw new ExpertEstimationException("Cannot add Quotation Comparison with name " + quotationComparison.Name +
                                                    " as the name is already in use.");
            }
            _quotationComparisons.Add(quotationComparison);
            DomainFacts.Raise(new QuotationComparisonCreated(Id, quotationComparison));
        }

        public QuotationComparison[] DeleteQuotationComparison(Guid[] ids) {
            var removedComparisons = _quotationComparisons.Where(i => ids.Contains(i.Id)).ToArray();
            // Ids that match nothing are ignored; if none match, nothing is removed, no fact is
            // raised and an empty array is returned.
            if (removedComparisons.None()) return new QuotationComparison[0];

            _quotationComparisons.RemoveRange(removedComparisons);
            DomainFacts.Raise(new QuotationComparisonsDeleted(Id, removedComparisons));
            return removedComparisons;
        }

        /// <summary>
        /// Intersect depends on QuotationResource equality, and only resources held here are
        /// removed. The fact is raised even when none matched. The returned reinsert models are
        /// built from the removed resources.
        /// </summary>
        public QuotationComparisonResourceReinsertModel[] RemoveQuotationResources(Guid projectId, IEnumerable<QuotationResource> resources, Guid quotationId) {
            var removedResources = _quotationResources.Intersect(resources).ToArray();
            _quotationResources.RemoveRange(removedResources);
            RemoveResourcesFromExistingQuotes(projectId, quotationId, removedResources);
            DomainFacts.Raise(new QuotationResourcesDeleted(Id, quotationId, removedResources.ToArray()));
            return removedResources.Select(i => new QuotationComparisonResourceReinsertModel(i)).ToArray();
        }

        public void AddQuotationResources(Guid projectId, IEnumerable<QuotationResource> resources, Guid quotationId, string projectBaseCurrency) {
            // Resource names are compared with default case-sensitive string equality across all
            // comparisons.
            var existingNames = _quotationResources.Select(i => i.ResourceName).ToArray();
            var alreadyExistingNames = resources.Where(i => existingNames.Contains(i.ResourceName))
                .Select(i => i.ResourceName).ToArray();

            var existingLineNumbers = _quotationResources.Where(i => i.QuoteComparisonId == quotationId).Select(i => i.LineNumber).ToArray();
            var alreadyExistingLines = resources.Where(i => existingLineNumbers.Contains(i.LineNumber))
                .Select(i => i.LineNumber).ToArray();

            var namesInResources = resources.Select(i => i.ResourceName).Distinct();
            var linesInResources = resources.Select(i => i.LineNumber).Distinct();

            if (alreadyExistingNames.Any()) {
                throw new ExpertEstimationException("Resource(s) with name {0} have already been used in a Quotation Comparison".FormatWith(string.Join(",", alreadyExistingNames)));
            }
            if (alreadyExistingLines.Any()) {
                throw new ExpertEstimationException("Resource(s) with Order Number {0} have already been used in a Quotation Comparison"
                                                        .FormatWith(string.Join(",", alreadyExistingLines)));
            }
            // Distinct removes repeated names within the input, so a count below the input's count
            // means a duplicate. For example, three resources named A, A and B give two distinct
            // names, and the check fails.
            if (namesInResources.Count() != resources.Count()) {
                throw new ExpertEstimationException("A duplicate name found in the Resources to add.");
            }
            if (linesInResources.Count() != resources.Count()) {
                throw new ExpertEstimationException("A duplicate Order Number found in the Resources to add.");
            }

            // All checks run before this point, so a failed add leaves the lists and quotes
            // unchanged.
            _quotationResources.AddRange(resources);
            // The resources are stored before quote lines are added for them in the target
            // comparison.
            PopulateQuotesWithNewResources(projectId, quotationId, resources, projectBaseCurrency);
            DomainFacts.Raise(new QuotationResourcesCreated(Id, quotationId, resources.ToArray()));
        }

        /// <summary>
        /// Runs the same name and order-number checks for one item but adds no lines to existing
        /// quotes.
        /// </summary>
        public void AddQuotationResource(QuotationResource item, Guid quotationId) {
            if (_quotationResources.Any(i => i.ResourceName == item.ResourceName)) {
                throw new ExpertEstimationException("Resource with name {0} have already been used in a Quotation Comparison".FormatWith(item.ResourceName));
            }
            if (_quotationResources.Where(qr => qr.QuoteComparisonId == quotationId).Select(qr => qr.LineNumber).Contains(item.LineNumber)) {
                throw new ExpertEstimationException("Duplicate Order Number {0} for item in this Quotation Comparison".FormatWith(item.LineNumber));
            }
            _quotationResources.Add(item);
            DomainFacts.Raise(new QuotationResourcesCreated(Id, quotationId, new[] { item }));
        }

        /// <summary>
        /// Adds one line per quote and resource pair. For example, two quotes and three resources
        /// give six lines, each holding the resource id, the project base currency and fixed zero
        /// or one values. If the comparison id is not found, the method returns without adding
        /// lines, although the resources were already stored.
        /// </summary>
        private void PopulateQuotesWithNewResources(Guid projectId, Guid quotationComparisonId, IEnumerable<QuotationResource> resources, string projectBaseCurrency) {
            var quotationComparison = _quotationComparisons.SingleOrDefault(qc => qc.Id == quotationComparisonId);
            if (quotationComparison == null) return;
            var quotes = quotationComparison.QuotationComparisonDetails.Quotes;
            foreach (var resource in quotes.SelectMany(quote => resources, (quote, resource) => new { quote, resource })) { resource.quote.AddLine(projectId, resource.resource.Id, decimal.Zero, projectBaseCurrency, decimal.One, decimal.Zero, string.Empty, decimal.Zero, decimal.One); }
        }

        /// <summary>
        /// Calls RemoveLine for each quote and resource pair of the target comparison. An unknown
        /// comparison id does nothing.
        /// </summary>
        private void RemoveResourcesFromExistingQuotes(Guid projectId, Guid quotationComparisonId, QuotationResource[] resources) {
            var quotationComparison = _quotationComparisons.SingleOrDefault(qc => qc.Id == quotationComparisonId);
            if (quotationComparison == null) return;

            foreach (var quote in quotationComparison.QuotationComparisonDetails.Quotes) {
                foreach (var resource in resources) {
                    quote.RemoveLine(projectId, resource.Id);
                }
            }
        }
    }
}
