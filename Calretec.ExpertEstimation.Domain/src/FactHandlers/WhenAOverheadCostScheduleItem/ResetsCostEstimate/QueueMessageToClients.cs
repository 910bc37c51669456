/*
 * Reports refreshed cost estimate summaries for overhead items whose cost estimate was reset. The
 * first fact queues one updated message holding the summary map. Every fact, including the first,
 * then loads the item's current estimate, builds the item DTO from it and stores the DTO's summary
 * under the item id. Because the map is filled after queueing, later facts add to the dictionary
 * object the message was given instead of queueing again.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ResetsCostEstimate
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<OverheadCostScheduleItemCostEstimateReset>
    {
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        /// <summary>
        /// Set once the message is queued and never cleared on this instance.
        /// </summary>
        private bool _messageQueued;
        private readonly Dictionary<Guid, CostEstimateSummaryDto> _costEstimateSummaryByItemId = new Dictionary<Guid, CostEstimateSummaryDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork, ICostScheduleDtoDomainService costScheduleDtoDomainService, IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(OverheadCostScheduleItemCostEstimateReset fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemCostEstimatesUpdatedMessage(fact.ProjectId)
                {
                    CostEstimateSummaryByItemId = _costEstimateSummaryByItemId
                });
                _messageQueued = true;
            }

            var costEstimate = _costEstimatesQueryDomainService.GetCostEstimate(fact.ProjectId, fact.Item.CostEstimateId);
            var costScheduleItemDto = _costScheduleDtoDomainService.ToDto(fact.Item, costEstimate, fact.ProjectId, false);
            // The indexer overwrites, so a second reset of the same item keeps only the summary
            // built from the latest fact.
            _costEstimateSummaryByItemId[fact.Item.Id] = costScheduleItemDto.CostEstimateSummary;
        }
    }
}
