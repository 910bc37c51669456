/*
 * On each cost estimate reset of a direct cost schedule item, works out the item's new cost
 * estimate summary and stores it by item id for clients. The first fact handled by an instance
 * queues a single cost-estimates-updated message built from the summary dictionary, before any
 * summary has been added. That call and every later one then write into the dictionary. A second
 * reset of the same item replaces its earlier summary.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Helpers.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ResetsCostEstimate
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemCostEstimateReset>
    {
        /// <summary>
        /// Holds one summary per item id, filled after the message that uses it has already been
        /// queued.
        /// </summary>
        private readonly Dictionary<Guid, CostEstimateSummaryDto> _costEstimateSummaryByItemId = new Dictionary<Guid, CostEstimateSummaryDto>();
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        private bool _messageQueued;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            ICostScheduleDtoDomainService costScheduleDtoDomainService,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService):base(unitOfWork)
        {
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(DirectCostScheduleItemCostEstimateReset fact)
        {
            // The message is queued before the first summary is computed, so at that moment the
            // dictionary is still empty.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemCostEstimatesUpdatedMessage(fact.ProjectId)
                {
                    CostEstimateSummaryByItemId = _costEstimateSummaryByItemId
                });

                _messageQueued = true;
            }

            // Fetches the estimate that the item now refers to, so the DTO service can build the
            // item's summary from it.
            var costEstimate = _costEstimatesQueryDomainService.GetCostEstimate(fact.ProjectId,
                fact.Item.CostEstimateId);

            // The trailing false is passed through as is. Only the summary of the resulting DTO is
            // kept.
            var costScheduleItemDto = _costScheduleDtoDomainService.ToDto(fact.Item,
                costEstimate, 
                fact.ProjectId, 
                false);

            // Uses indexer assignment instead of Add, so a repeated item id overwrites its entry
            // instead of throwing.
            _costEstimateSummaryByItemId[fact.Item.Id] = costScheduleItemDto.CostEstimateSummary;

        }
    }
}
