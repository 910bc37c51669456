/*
 * Collects tag counts from the cost-estimate lines of removed quoters and reports them to clients
 * in one message per handler instance. The first fact queues the message around a shared
 * dictionary. Every fact, the first included, then adds its tag counts to that dictionary, summing
 * the counts of tags already seen.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparisonQuote.GetsRemoved
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<QuotationComparisonQuoterRemoved>
    {
        readonly ITagsExtractorDomainService _tagsExtractorDomainService;

        /// <summary>
        /// Set once the message has been queued, so later facts only add counts and never queue a
        /// second message.
        /// </summary>
        bool _removedTagsMessageQueued;

        /// <summary>
        /// Maps each tag to its total occurrences across all handled removals. It is handed to the
        /// message while still empty, so the message carries later counts only if it keeps this
        /// same instance.
        /// </summary>
        readonly Dictionary<string, int> _removedTagsDictionary = new Dictionary<string, int>();

        public QueueMessageToClients(IUnitOfWork unitOfWork, ITagsExtractorDomainService tagsExtractorDomainService) :
            base(unitOfWork)
        {
            _tagsExtractorDomainService = tagsExtractorDomainService;
        }

        public void Handle(QuotationComparisonQuoterRemoved fact)
        {
            QueueTagsRemovedMessage(fact);
        }

        private void QueueTagsRemovedMessage(QuotationComparisonQuoterRemoved fact)
        {
            if (_removedTagsMessageQueued == false)
            {
                // Only the first fact's project id goes into the message.
                UnitOfWork.QueueMessage(new CostEstimateLineTagsRemovedMessage(fact.ProjectId)
                {
                    Tags = _removedTagsDictionary
                });
                _removedTagsMessageQueued = true;
            }

            // Example: facts yielding {x:2} and then {x:1, y:3} leave {x:3, y:3}.
            foreach (var tagOccurences in _tagsExtractorDomainService.GetTags(fact.Quoter
                .IndependentCostEstimate
                .Lines))
            {
                // A new tag starts at zero so that the addition below works the same for first and
                // repeated tags.
                if (_removedTagsDictionary.ContainsKey(tagOccurences.Key) == false)
                {
                    _removedTagsDictionary.Add(tagOccurences.Key, 0);
                }

                _removedTagsDictionary[tagOccurences.Key] += tagOccurences.Value;
            }
        }
    }
}
