/*
 * Handles the deletion of one or more quotation comparisons by queuing two kinds of message. One
 * lists the ids of the deleted comparisons. The other reports tag counts taken from the
 * independent cost estimates of their quotes. The tags message is queued only on the first Handle
 * call of a handler instance. The counts from every fact that instance handles are summed into one
 * dictionary, and that dictionary is the one set on the message.
 */
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparsion.GetsDeleted
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonsDeleted>
    {
        /// <summary>
        /// Tag key to summed count across every fact this instance has handled; it is never
        /// cleared.
        /// </summary>
        private readonly IDictionary<string, int> _removedTagsDictionary = new Dictionary<string, int>();

        private readonly ITagsExtractorDomainService _tagsExtractorDomainService;

        /// <summary>
        /// Set once the tags message is queued, so later facts add to the counts without queuing
        /// the message again.
        /// </summary>
        private bool _removedTagsMessageQueued;

        public QueueMessageToClient(IUnitOfWork unitOfWork, ITagsExtractorDomainService tagsExtractorDomainService)
            : base(unitOfWork)
        {
            _tagsExtractorDomainService = tagsExtractorDomainService;
        }

        public void Handle(QuotationComparisonsDeleted fact)
        {
            QueueTagsRemovedMessage(fact);

            var message =
                new QuotationComparisonsDeletedMessage(fact.ProjectId,
                    fact.QuotationComparisons.Select(i => i.Id).ToArray());
            UnitOfWork.QueueMessage(message);
        }

        private void QueueTagsRemovedMessage(QuotationComparisonsDeleted fact)
        {
            if(!_removedTagsMessageQueued)
            {
                UnitOfWork.QueueMessage(new CostEstimateLineTagsRemovedMessage(fact.ProjectId) { Tags = _removedTagsDictionary });
                _removedTagsMessageQueued = true;
            }
            // Flattens every quote of every deleted comparison into its independent cost estimate,
            // so the extractor sees all of them in one call.
            var updatableCostEstimates = fact.QuotationComparisons.SelectMany((QuotationComparison qc) => qc.QuotationComparisonDetails.Quotes.Select(q => q.IndependentCostEstimate));
            
            var tags = _tagsExtractorDomainService.GetTags(updatableCostEstimates);
            foreach(var tag in tags)
            {
                // A new key starts at 0 so the += below works. For example, tag "A" counted 2 in
                // one fact and 3 in a later fact ends at 5.
                if(!_removedTagsDictionary.ContainsKey(tag.Key)) _removedTagsDictionary.Add(tag.Key, 0);
                _removedTagsDictionary[tag.Key] += tag.Value;
            }
        }
    }
}
