/*
 * Turns deleted quotation comparisons into client messages: a tag-removal message, queued only for
 * the first fact this instance handles, then a per-fact message listing the deleted comparison
 * ids. The tag step runs first. It assigns the instance's dictionary to that message, then adds
 * the current fact's tag counts into the dictionary, so state carries across calls.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAQuotationComparison.GetsDeleted
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<QuotationComparisonsDeleted>, IHandleFacts
    {
        private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
        /// <summary>
        /// Set once the tag message is queued; later facts only add counts to the dictionary.
        /// </summary>
        private bool _removedTagsMessageQueued;
        /// <summary>
        /// Tag name to summed count over every fact this instance has handled; starts empty.
        /// </summary>
        private readonly Dictionary<string, int> _removedTagsDictionary = new Dictionary<string, int>();

        public QueueMessageToClient(IUnitOfWork unitOfWork, ITagsExtractorDomainService tagsExtractorDomainService) : base(unitOfWork)
        {
            _tagsExtractorDomainService = tagsExtractorDomainService;
        }

        public void Handle(QuotationComparisonsDeleted fact)
        {
            QueueTagsRemovedMessage(fact);

            var ids = fact.QuotationComparisons.Select(i => i.Id).ToArray();
            UnitOfWork.QueueMessage(new QuotationComparisonsDeletedMessage(fact.ProjectId, ids));
        }

        private void QueueTagsRemovedMessage(QuotationComparisonsDeleted fact)
        {
            if (!_removedTagsMessageQueued)
            {
                UnitOfWork.QueueMessage(new CostEstimateLineTagsRemovedMessage(fact.ProjectId)
                {
                    Tags = _removedTagsDictionary
                });

                _removedTagsMessageQueued = true;
            }

            // Flattens each quoter's independent cost estimate across all deleted comparisons,
            // e.g. comparisons with three and two quoters give five estimates.
            var costEstimateModels =
                fact.QuotationComparisons.SelectMany(quotationComparison => quotationComparison.QuoterList.Quoters.Select(quoter => quoter.IndependentCostEstimate));
            
            foreach (var tagValuePair in _tagsExtractorDomainService.GetTags(costEstimateModels))
            {
                // Seeding a missing key with 0 lets the += below work, since reading an absent key
                // throws; e.g. tags {A:2} then {A:1,B:3} leave A=3, B=3.
                if (!_removedTagsDictionary.ContainsKey(tagValuePair.Key))
                {
                    _removedTagsDictionary.Add(tagValuePair.Key, 0);
                }

                _removedTagsDictionary[tagValuePair.Key] += tagValuePair.Value;
            }
        }
    }
}
