/*
 * Represents one quotation resource in a quote comparison, with a name, an optional quoted
 * quantity and a line number. Each setter changes one value and raises a domain fact carrying the
 * project id and this resource. A setter does nothing when the new value equals the current one,
 * so repeating a set raises no second fact.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Interfaces;


namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate
{
    public class QuotationResource : Entity, IQuotationResource
    {
        [JsonConstructor]
        public QuotationResource(Guid quoteComparisonId, string resourceName, decimal? quotedQuantity, int lineNumber)
        {
            QuoteComparisonId = quoteComparisonId;
            ResourceName = resourceName;
            QuotedQuantity = quotedQuantity;
            LineNumber = lineNumber;
        }

        public Guid QuoteComparisonId { get; private set; }

        public string ResourceName { get; private set; }

        public decimal? QuotedQuantity { get; private set; }

        public int LineNumber { get; private set; }

        /// <summary>
        /// projectId is only passed on to the fact and is not stored.
        /// </summary>
        public void SetComparisonId(Guid projectId, Guid id)
        {
            if (QuoteComparisonId == id) return;

            QuoteComparisonId = id;

            DomainFacts.Raise(new QuotationResourceComparisonIdChanged(projectId, this));
        }

        public void SetResourceName(Guid projectId, string resourceName)
        {
            // String == compares ordinally, so a change of letter case alone counts as a change
            // and raises a fact.
            if (resourceName == ResourceName) return;

            ResourceName = resourceName;

            DomainFacts.Raise(new QuotationResourceResourceChanged(projectId, this));
        }

        public void SetQuotedQuantity(Guid projectId, decimal? quantity)
        {
            // Lifted decimal equality: null equals null, but null and 0 differ, so setting 0 over
            // null raises a fact. 1.0 and 1.00 are equal, so that change raises nothing.
            if (quantity == QuotedQuantity) return;

            QuotedQuantity = quantity;

            DomainFacts.Raise(new QuotationResourceQuotedQuantityChanged(projectId, this));
        }

        public void SetLineNumber(Guid projectId, int lineNumber)
        {
            if (lineNumber == LineNumber) return;

            LineNumber = lineNumber;

            DomainFacts.Raise(new QuotationResourceLineNumberChanged(projectId, this));
        }
    }
}
