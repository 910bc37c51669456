/*
 * Gathers cost estimate summaries for overhead items whose cost estimate was updated into a single
 * client message. The first fact handled queues the message and gives it this instance's
 * dictionary. Every fact, including the first, then looks up the item's cost estimate, converts
 * the item to a DTO and stores only its summary under the item id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesCostEstimate
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item cost estimates.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemCostEstimateUpdated>
	{
		private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;

		private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

		/// <summary>
		/// Keyed by item id, so several updates to one item leave just the summary built from the
		/// last fact.
		/// </summary>
		private readonly Dictionary<Guid, CostEstimateSummaryDto> _costEstimateSummaryByItemId =
			new Dictionary<Guid, CostEstimateSummaryDto>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork,
		                             ICostScheduleDtoDomainService costScheduleDtoDomainService,
		                             IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService)
			: base(unitOfWork)
		{
			_costScheduleDtoDomainService = costScheduleDtoDomainService;
			_costEstimatesQueryDomainService = costEstimatesQueryDomainService;
		}

		public void Handle(OverheadCostScheduleItemCostEstimateUpdated fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				// The message is queued before this fact's summary is written, so on the first
				// call it is handed the dictionary while it is still empty.
				UnitOfWork.QueueMessage(
				                        new OverheadCostScheduleItemCostEstimatesUpdatedMessage(fact.ProjectId)
				                        {
					                        CostEstimateSummaryByItemId =
						                        _costEstimateSummaryByItemId
				                        });
				_messageQueued = true;
			}

			//Update the value to be sent
			var updatableCostEstimate =
				_costEstimatesQueryDomainService.GetCostEstimate(
				                                                 fact.ProjectId, fact.CostScheduleItem
				                                                                     .CostEstimateId);

			// The estimate fetched above, found by the item's CostEstimateId, is combined with the
			// item to build a DTO. Only its CostEstimateSummary is kept.
			var costScheduleItemDto =
				_costScheduleDtoDomainService.ToDto(
				                                    fact.CostScheduleItem, updatableCostEstimate, fact.ProjectId,
				                                    false);

			// The indexer overwrites an existing entry rather than throwing on a repeated item id.
			_costEstimateSummaryByItemId[fact.CostScheduleItem.Id] =
				costScheduleItemDto.CostEstimateSummary;
		}
	}
}
