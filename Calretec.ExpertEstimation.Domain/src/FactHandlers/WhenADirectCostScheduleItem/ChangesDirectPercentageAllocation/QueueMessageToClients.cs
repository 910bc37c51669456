/*
 * Collects the direct-percentage allocation changes of direct cost schedule items into one client
 * message per handler instance. The first fact queues a
 * DirectCostScheduleItemDirectPercentageAllocatedChangedMessage with the project id and this
 * handler's nested dictionary. Every fact, the first included, then writes its item's current
 * percentage for the allocated-to item into that same dictionary instead of queuing again.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDirectPercentageAllocation
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemDirectPercentageAllocatedChanged>
    {
        /// <summary>
        /// Set once the message is queued and never reset, so this instance queues at most one
        /// message however many facts it handles.
        /// </summary>
        private bool _messageQueued;

        /// <summary>
        /// Outer key is the changed item's id; the DTO's inner dictionary maps each allocated-to
        /// item id to the percentage the item sends to it.
        /// </summary>
        private readonly Dictionary<Guid, CostScheduleItemDirectPercentageAllocatedDto>
            _directItemAllocationsByItemId = new Dictionary<Guid, CostScheduleItemDirectPercentageAllocatedDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemDirectPercentageAllocatedChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemDirectPercentageAllocatedChangedMessage(
                        fact.ProjectId)
                    {
                        DirectItemAllocationsByItemId = _directItemAllocationsByItemId,
                    });
                _messageQueued = true;
            }

            // Reads the percentage the item now allocates to the target. If the target is no
            // longer a key in the item's allocations, null is recorded; for example, a removed
            // allocation to C gives C: null.
            var allocationPercentage = fact.Item.DirectCostScheduleAllocations
                .ContainsKey(fact.AllocatedToDirectItemId) ?
                    fact.Item.DirectCostScheduleAllocations[fact.AllocatedToDirectItemId]
                    : (decimal?) null;

            // An item already seen has its inner entry set or overwritten. Item A with 40 to B,
            // followed by a change to C, ends as A: {B: 40, C: null}. A repeat for the same pair
            // keeps only the last value.
            if (_directItemAllocationsByItemId.ContainsKey(fact.Item.Id))
            {
                _directItemAllocationsByItemId[fact.Item.Id]
                    .AllocationPercentagesByItemId[fact.AllocatedToDirectItemId] = allocationPercentage;
            }
            else
            {
                _directItemAllocationsByItemId[fact.Item.Id] =
                    new CostScheduleItemDirectPercentageAllocatedDto
                    {
                        AllocationPercentagesByItemId =
                            new Dictionary<Guid, decimal?>
                            {
                                {
                                    fact.AllocatedToDirectItemId,
                                    allocationPercentage
                                },
                            },
                    };
            }
        }
    }
}
