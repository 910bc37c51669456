/*
 * Writes a batch of allocated percentages onto item view models as an undoable step, then
 * publishes an allocation-update message for the lock scope. The result carries the inverse
 * operation, built by the injected factory from the same two lists in swapped roles. Running that
 * inverse writes the undo values back and in turn returns an operation that reapplies the updates,
 * so undo and redo can alternate indefinitely. Both lists must hold entries for the same items for
 * undo to restore every value.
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
    public class UpdateAllocatedPercentageOperation : ReversibleOperationBase
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly Factory _operationFactory;

        private readonly IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedPercentage> _updates;
        private readonly IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedPercentage> _undos;

        public UpdateAllocatedPercentageOperation(Guid lockScope, IClientEventBroker clientEventBroker, Factory operationFactory, IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedPercentage> updates, IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedPercentage> undos) : base(lockScope)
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
                    update.ItemViewModel.PercentageAllocated = update.PercentageAllocated;
                }
            }

            // Published even when the update list is empty, so listeners refresh on every execute
            // or undo.
            _clientEventBroker.PublishClientMessage(new AllocationsUpdateClientMessage(LockScope));
            // The factory takes (lockScope, updates, undos), so passing _undos first makes the old
            // values the new operation's updates.
            return new(_operationFactory(LockScope, _undos, _updates));
        }

        public delegate UpdateAllocatedPercentageOperation Factory(Guid lockScope, IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedPercentage> updates, IReadOnlyList<UpdateDirectCostScheduleItemSpreadAllocatedPercentage> undos);
    }
}
