/*
 * Turns a batch edit of the item weighting on spread allocation rows into one undoable operation.
 * For each item it builds a pair of requests keyed by the model Id: one with the new weighting
 * from values, and one with the weighting to restore. Inside ValidateAndUpdate.Execute it then
 * publishes an OperationHandlerClientRequest for the lock scope and hands the factory-built
 * operation to that request's OperationHandler.
 */
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using static Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Operations.UpdateOverheadCostScheduleItemItemWeightingOperation;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.UpdateStrategies
{
    /// <summary>
    /// The attribute arguments link this strategy to the ItemWeighting member of
    /// OverheadCostScheduleItemFields.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.ItemWeighting)]
    public class UpdateItemWeightingField : UpdateStrategy<SpreadAllocationItemViewModel, OverheadCostScheduleItemFields>
    {
        /// <summary>
        /// Delegate type brought in by the static using; Update calls it with the lock scope, the
        /// requests to execute and the requests to undo, in that order.
        /// </summary>
        private readonly Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;


        public UpdateItemWeightingField(IClientEventBroker clientEventBroker, Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, SpreadAllocationItemViewModel[] items, OverheadCostScheduleItemFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
            {
                var itemRequestsToUndo = new List<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto>();
                var itemRequestsToExecute = new List<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto>();

                // With old values given, the undo weighting comes from oldValues[i]. Values and
                // oldValues are indexed in step with items, so each must hold at least as many
                // entries, and each entry must unbox to CostScheduleItemWeighting or the cast
                // throws.
                if (oldValues != null)
                {
                    for (int i = 0; i < items.Count(); i++)
                    {
                        itemRequestsToUndo.Add(new UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto
                        {
                            Id = items[i].Model.Id,
                            ItemWeighting = (CostScheduleItemWeighting)oldValues[i]
                        });

                        itemRequestsToExecute.Add(new UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto
                        {
                            Id = items[i].Model.Id,
                            ItemWeighting = (CostScheduleItemWeighting)values[i]
                        });
                    }
                }
                else
                {
                    // Without old values, the undo weighting is read from the model now, before
                    // the operation runs, so it captures the weighting the item currently holds.
                    for (int i = 0; i < items.Count(); i++)
                    {
                        itemRequestsToUndo.Add(new UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto
                        {
                            Id = items[i].Model.Id,
                            ItemWeighting = items[i].Model.ItemWeighting
                        });

                        itemRequestsToExecute.Add(new UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto
                        {
                            Id = items[i].Model.Id,
                            ItemWeighting = (CostScheduleItemWeighting)values[i]
                        });
                    }
                }

                var request = new OperationHandlerClientRequest(lockScope);
                // The request is published first, and its OperationHandler is read only
                // afterwards.
                _clientEventBroker.PublishClientRequest(request, true);

                // ToList hands the factory new copies of both request lists rather than the lists
                // built above.
                var settingPricingMethod = _updateOperationFactory(lockScope, itemRequestsToExecute.ToList(), itemRequestsToUndo.ToList());
                request.OperationHandler.Execute(settingPricingMethod);


            });
        }
    }
}
