/*
 * Tells clients about removed direct cost schedule items with two messages. One lists the removed
 * item ids and is queued for each fact. The other, a tags-removed message, is queued only on this
 * instance's first call. The handler also loads the cost estimates the removed items belong to,
 * extracts their tags and adds the counts into a dictionary kept across calls on the same
 * instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        /// <summary>
        /// Running total of tag counts, keyed by tag, for every fact this instance has handled;
        /// this is the dictionary given to the tags-removed message.
        /// </summary>
        private readonly Dictionary<string, int> _removedTagsDictionary = new Dictionary<string, int>();
        /// <summary>
        /// Set after the first call queues the tags-removed message, so later calls only add
        /// counts.
        /// </summary>
        private bool _removedTagsMessageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            ITagsExtractorDomainService tagsExtractorDomainService,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService)
            : base(unitOfWork)
        {
            _tagsExtractorDomainService = tagsExtractorDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            QueueTagsRemovedMessage(fact);

            var removedIds = fact.Items.Select(i => i.Id).ToArray();

            var message = new DirectCostScheduleItemsRemovedMessage(fact.ProjectId, removedIds);
            UnitOfWork.QueueMessage(message);
        }

        private void QueueTagsRemovedMessage(DirectCostScheduleItemsRemoved fact)
        {
            // The message is queued before this fact's tags are counted, so on the first call the
            // dictionary is still empty at that point.
            if (!_removedTagsMessageQueued)
            {
                var tagsRemovedMessage = new CostEstimateLineTagsRemovedMessage(fact.ProjectId)
                {
                    Tags = _removedTagsDictionary
                };

                UnitOfWork.QueueMessage(tagsRemovedMessage);
                _removedTagsMessageQueued = true;
            }

            var costEstimateIds = fact.Items
                .Select(i => i.CostEstimateId)
                .ToHashSet();

            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(
                fact.ProjectId,
                costEstimateIds,
                false);

            var count = _tagsExtractorDomainService.GetTags(costEstimatesById.Values);

            // Counts are summed per tag: {A:2} then {A:1, B:3} leave {A:3, B:3}.
            foreach (var kv in count)
            {
                if (!_removedTagsDictionary.ContainsKey(kv.Key))
                {
                    _removedTagsDictionary.Add(kv.Key, 0);
                }

                _removedTagsDictionary[kv.Key] += kv.Value;
            }
        }
    }
}
