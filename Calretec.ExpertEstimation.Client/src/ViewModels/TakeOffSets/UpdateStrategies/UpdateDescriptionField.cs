/*
 * Saves new take-off set descriptions. It is chosen through its UpdateStrategy attribute when the
 * edited field is Description. Inside ValidateAndUpdate.Execute it publishes a scoped request to
 * get the operation handler, builds matching new-value and old-value requests for each item, and
 * runs one description operation through that handler.
 */
using System;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Serilog;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.UpdateStrategies {
  [UpdateStrategy(typeof(TakeOffSetFields), TakeOffSetFields.Description)]
  public class UpdateDescriptionField : UpdateStrategy<TakeOffSetItemViewModel, TakeOffSetFields> {
    private readonly IClientEventBroker _clientEventBroker;
    private readonly UpdateTakeOffSetDescriptionOperation.Factory _updateOperationFactory;

    public UpdateDescriptionField(IClientEventBroker clientEventBroker, UpdateTakeOffSetDescriptionOperation.Factory updateOperationFactory) {
      _clientEventBroker = clientEventBroker;
      _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, TakeOffSetItemViewModel[] items, TakeOffSetFields field, object[] values, object[] oldValues) {
      ValidateAndUpdate.Execute(items, () => {
        var opRequest = new OperationHandlerClientRequest(lockScope);
        // The request carries the lock scope. TakeOffSetsViewModel answers such requests by
        // setting its OperationHandler on the request.
        _clientEventBroker.PublishClientRequest(opRequest);

        //Create the operation
        var takeOffSetUpdateRequests = items.Select((item, index) =>
          new UpdateTakeOffSetDescriptionRequest(item.Id, (string)values[index]));
        // Entries are matched by index, so values, and oldValues when given, must be at least as
        // long as items. When oldValues is null, each item's current Description is used as its
        // old value.
        var oldValueupdateRequests = items.Select((item, index) =>
          new UpdateTakeOffSetDescriptionRequest(item.Id, oldValues != null ? (string)oldValues[index] : items[index].Description));

        var op = _updateOperationFactory.Invoke(lockScope, takeOffSetUpdateRequests.ToArray(), oldValueupdateRequests.ToArray());

        //Execute the operation
        opRequest.OperationHandler.Execute(op);
      });
    }
  }
}
