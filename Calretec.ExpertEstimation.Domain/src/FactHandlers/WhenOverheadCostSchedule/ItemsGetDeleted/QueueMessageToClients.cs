/*
 * When overhead cost schedule items are removed, queues a message listing the removed item ids and
 * keeps a running count of the tags found on the removed items' cost estimates. The tag message is
 * queued at most once per handler instance, on the first fact, and is given the instance's tag
 * dictionary before that fact's counts are added to it.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.ItemsGetDeleted
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<Facts.OverheadCostSchedule.OverheadCostScheduleItemsRemoved>,
        IHandleFacts
    {
        private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        /// <summary>
        /// Maps each tag to its count summed over every fact this instance handles.
        /// </summary>
        private readonly Dictionary<string, int> _removedTagsDictionary = new Dictionary<string, int>();
        /// <summary>
        /// Set once the tag message is queued, so later facts only add counts and never queue a
        /// second tag message.
        /// </summary>
        private bool _removedTagsMessageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ITagsExtractorDomainService tagsExtractorDomainService, IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _tagsExtractorDomainService = tagsExtractorDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(Facts.OverheadCostSchedule.OverheadCostScheduleItemsRemoved fact)
        {
            // Tags are handled before the removal message is queued, so on the first fact the tag
            // message is queued ahead of the removal message.
            QueueTagsRemovedMessage(fact);


            var ids = fact.Items.Select(i => i.Id).ToArray();
            UnitOfWork.QueueMessage(new OverheadCostScheduleItemsRemovedMessage(fact.ProjectId, ids));
        }

        private void QueueTagsRemovedMessage(Facts.OverheadCostSchedule.OverheadCostScheduleItemsRemoved fact)
        {
            if (_removedTagsMessageQueued == false)
            {
                // Queued before any counts of this fact are added; the message receives the
                // dictionary object itself.
                UnitOfWork.QueueMessage(new CostEstimateLineTagsRemovedMessage(fact.ProjectId)
                {
                    Tags = _removedTagsDictionary,
                });
                _removedTagsMessageQueued = true;
            }
            // Estimates are looked up by distinct id, so items sharing an estimate load it once.
            var ids = fact.Items.Select(i => i.CostEstimateId).ToHashSet();

            var removedCostEstimates = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId,
                ids, false);
            foreach (var removedTag in _tagsExtractorDomainService.GetTags(removedCostEstimates.Values))
            {
                if (_removedTagsDictionary.ContainsKey(removedTag.Key) == false)
                {
                    _removedTagsDictionary.Add(removedTag.Key, 0);
                }
                // Counts are summed per tag: a tag seen 3 times in an earlier fact and 2 times in
                // this one ends at 5.
                _removedTagsDictionary[removedTag.Key] += removedTag.Value;
            }
        }
    }
}
