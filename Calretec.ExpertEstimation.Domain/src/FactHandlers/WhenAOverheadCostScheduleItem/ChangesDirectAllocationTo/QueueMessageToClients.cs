using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesDirectAllocationTo
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item direct allocation tos.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemDirectAllocatedToChanged>
	{
		/// <summary>
		/// Outer key is the overhead item. The inner map, keyed by direct item, holds a flag per
		/// allocation. The queued message shares this dictionary.
		/// </summary>
		private readonly Dictionary<Guid, CostScheduleAllocationsDto> _directAllocationsByItemId =
			new Dictionary<Guid, CostScheduleAllocationsDto>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemDirectAllocatedToChanged fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new OverheadCostScheduleItemDirectAllocatedTosChangedMessage(fact.ProjectId)
				{
					DirectAllocationsByItemId = _directAllocationsByItemId
				});
				// Later facts only update the shared dictionary, so one message is sent.
				_messageQueued = true;
			}

			// True only when the item has an entry for the direct item and that entry has no
			// value. A missing entry or a set value both give false.
			var value = fact.Item.DirectCostScheduleAllocations.ContainsKey(fact.AllocatedDirectItemId) &&
			            !fact.Item.DirectCostScheduleAllocations[fact.AllocatedDirectItemId]
				            .HasValue;

			// Access the value to be sent.  This is in a nested level which means we have to (1) check it exists
			// and (2) if it doesn't put it in.
			if (!_directAllocationsByItemId.TryGetValue(fact.Item.Id, out var directAllocation))
			{
				// Stored at once so later facts for this overhead item add to the same DTO.
				directAllocation = _directAllocationsByItemId[fact.Item.Id] =
					new CostScheduleAllocationsDto();
			}

			directAllocation.AllocationsByItem[fact.AllocatedDirectItemId] = value;
		}
	}
}
