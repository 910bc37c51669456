/*
 * Sets the allocated-to flag on a batch of item view models as an undoable step and publishes an
 * allocation-update message for the lock scope. The inverse is built by the injected factory with
 * the update and undo lists swapped, so executing it restores the previous flags and yields an
 * operation that sets them again. Both lists are expected to cover the same items, or undo
 * restores only part of the batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.UpdateStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.SpreadAllocations;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.Operations
{
    public class UpdateAllocationToOperation : ReversibleOperationBase
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly Factory _operationFactory;

        private readonly IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedTo> _updates;
        private readonly IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedTo> _undos;

        public UpdateAllocationToOperation(Guid lockScope, IClientEventBroker clientEventBroker, Factory operationFactory, IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedTo> updates, IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedTo> undos) : base(lockScope)
        {
            _clientEventBroker = clientEventBroker;
            _operationFactory = operationFactory;
            _updates = updates;
            _undos = undos;
        }

        public override ReversibleOperationResult OnExecute()
        {
            if (_updates.Any())
            {
                foreach (var update in _updates)
                {
                    update.ItemViewModel.AllocatedTo = update.AllocatedTo;
                }
            }

            // Sent even when nothing was written, so listeners always refresh after execute or
            // undo.
            _clientEventBroker.PublishClientMessage(new AllocationsUpdateClientMessage(LockScope));
            // Swapped order against the Factory signature: the undo list becomes the next
            // operation's updates.
            return new(_operationFactory(LockScope, _undos, _updates));
        }

        public delegate UpdateAllocationToOperation Factory(Guid lockScope, IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedTo> updates, IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedTo> undos);
    }
}
