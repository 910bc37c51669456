/*
 * Applies a batch edit of the total percentage allocated field on spread allocation rows.
 * BuildOperation turns the lock scope, factory, items, new values and old values into one
 * operation. That operation is then run through the OperationHandler of an
 * OperationHandlerClientRequest published on the client event broker, all inside
 * ValidateAndUpdate.Execute.
 */
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using System;
using static Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Operations.UpdateOverheadCostScheduleItemTotalPercentageAllocatedOperation;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.UpdateStrategies
{
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.TotalPercentageAllocated)]
    public class UpdateTotalPercentageAllocatedField : UpdateStrategy<SpreadAllocationItemViewModel, OverheadCostScheduleItemFields>
    {
        /// <summary>
        /// Operation factory delegate from
        /// UpdateOverheadCostScheduleItemTotalPercentageAllocatedOperation, passed unchanged to
        /// BuildOperation.
        /// </summary>
        private readonly Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;


        public UpdateTotalPercentageAllocatedField(IClientEventBroker clientEventBroker, Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, SpreadAllocationItemViewModel[] items, OverheadCostScheduleItemFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
            {
                var updateOverheadCostScheduleItemTotalPercentageAllocatedOperation =
                        UpdateOverheadCostScheduleItemTotalPercentageAllocatedOperation.BuildOperation(
                            lockScope, _updateOperationFactory, items, values, oldValues);

                // A null operation means there is nothing to run; returning here skips publishing
                // the request, so no handler is asked for.
                if(updateOverheadCostScheduleItemTotalPercentageAllocatedOperation == null)
                {
                    return;
                }

                var request = new OperationHandlerClientRequest(lockScope);
                // Publishing comes before Execute, because the handler is read from the request
                // only after it has been published.
                _clientEventBroker.PublishClientRequest(request, true);
                request.OperationHandler.Execute(updateOverheadCostScheduleItemTotalPercentageAllocatedOperation);
            });
        }
    }
}
