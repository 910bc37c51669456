using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesDirectPercentageAllocation
{
	/// <summary>
	///     Queue a message to clients of all (changed) overhead cost schedule item direct percentage allocations.
	/// </summary>
	public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemDirectPercentageAllocatedChanged>
	{
		/// <summary>
		/// Two levels: overhead item id, then a DTO whose inner map is keyed by the direct item
		/// allocated to. The queued message shares the outer dictionary.
		/// </summary>
		private readonly Dictionary<Guid, CostScheduleItemDirectPercentageAllocatedDto>
			_directItemAllocationsByItemId =
				new Dictionary<Guid, CostScheduleItemDirectPercentageAllocatedDto>();

		private bool _messageQueued;

		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(OverheadCostScheduleItemDirectPercentageAllocatedChanged fact)
		{
			//We can handle all properties in one message, so we don't need to queue one for each fact
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(
					new OverheadCostScheduleItemDirectPercentageAllocatedChangedMessage(fact.ProjectId)
					{
						DirectItemAllocationsByItemId = _directItemAllocationsByItemId
					});
				// One message per handler instance covers every allocation change.
				_messageQueued = true;
			}

			// Access the value to be sent.  This is in a nested level which means we have to (1) check it exists
			// and (2) if it doesn't put it in.
			if (!_directItemAllocationsByItemId.TryGetValue(fact.Item.Id, out var directItemAllocation))
			{
				// The new DTO is stored before use, so later facts for the same overhead item add
				// to the same inner map.
				directItemAllocation = _directItemAllocationsByItemId[fact.Item.Id] =
					new CostScheduleItemDirectPercentageAllocatedDto();
			}

			// If the allocation has been removed from the item, the type's default value is sent,
			// so clients still get an entry for that direct item.
			var value = fact
			            .Item.DirectCostScheduleAllocations.TryGetValue(fact.AllocatedToDirectItemId, out var valueCheck)
				            ? valueCheck
				            : default;

			// Overwrites any earlier value for the same direct item, so only the latest value is
			// sent.
			directItemAllocation.AllocationPercentagesByItemId[fact.AllocatedToDirectItemId] = value;
		}
	}
}
