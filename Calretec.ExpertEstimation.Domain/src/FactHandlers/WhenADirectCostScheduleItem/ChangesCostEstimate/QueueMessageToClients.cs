/*
 * Builds a cost estimate summary for each direct cost schedule item whose cost estimate is
 * updated, and gathers the summaries by item id into one client message per handler instance. Each
 * fact looks up the item's cost estimate, converts the item with it to a DTO, and keeps only that
 * DTO's summary. The message is queued on the first fact, before its dictionary holds any entry.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesCostEstimate
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemCostEstimateUpdated>
	{
		private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;
		
		private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
		
		private bool _messageQueued;
		private readonly Dictionary<Guid, CostEstimateSummaryDto> _costEstimateSummaryByItemId = new Dictionary<Guid, CostEstimateSummaryDto>();

		public QueueMessageToClients(IUnitOfWork unitOfWork, ICostScheduleDtoDomainService costScheduleDtoDomainService, IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
		{
			_costScheduleDtoDomainService = costScheduleDtoDomainService;
			_costEstimatesQueryDomainService = costEstimatesQueryDomainService;
		}


		
		public void Handle(DirectCostScheduleItemCostEstimateUpdated fact)
		{
			if (_messageQueued == false)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemCostEstimatesUpdatedMessage(fact.ProjectId){CostEstimateSummaryByItemId = _costEstimateSummaryByItemId});
				_messageQueued = true;
			}

			// One estimate lookup runs per fact, so updating ten items costs ten lookups.
			var costEstimate = _costEstimatesQueryDomainService.GetCostEstimate(fact.ProjectId, fact.CostScheduleItem.CostEstimateId);

			var costScheduleItemDto = _costScheduleDtoDomainService.ToDto(fact.CostScheduleItem, 
				costEstimate,
				fact.ProjectId);
			
			// Later updates to the same item replace its summary, so the last one wins.
			_costEstimateSummaryByItemId[fact.CostScheduleItem.Id] = costScheduleItemDto.CostEstimateSummary;
		}
	}
}
