/*
 * Reports which allocation targets changed for each direct cost schedule item, as a nested map
 * from item id to allocated item id to a flag. The map sits inside one client message per handler
 * instance, queued on the first fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDirectAllocationTo
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemDirectAllocatedToChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, CostScheduleAllocationsDto> _directAllocationsByItemId = new Dictionary<Guid, CostScheduleAllocationsDto>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemDirectAllocatedToChanged fact)
		{
			if (_messageQueued == false)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleItemDirectAllocatedTosChangedMessage(fact.ProjectId) { DirectAllocationsByItemId = _directAllocationsByItemId});
				_messageQueued = true;
			}

			// True only when the allocation exists and holds no value: {B: null} gives true, while
			// {B: 50} or no B entry gives false.
			bool value = fact.Item.DirectCostScheduleAllocations.ContainsKey(fact.AllocatedDirectItemId)
				&& !fact.Item.DirectCostScheduleAllocations[fact.AllocatedDirectItemId].HasValue;

			// An item already seen gets this target added or overwritten in its inner map;
			// otherwise a new DTO starts with this single pair.
			if (_directAllocationsByItemId.ContainsKey(fact.Item.Id))
			{
				_directAllocationsByItemId[fact.Item.Id].AllocationsByItem[fact.AllocatedDirectItemId] = value;
			}
			else
			{
				_directAllocationsByItemId[fact.Item.Id] = new CostScheduleAllocationsDto(new Dictionary<Guid, bool>{{ fact.AllocatedDirectItemId, value}});
			}
		}
	}
}
