/*
 * Sends edits of resource fields to the server as one update operation. For each edited row it
 * builds a request carrying the field flag and the new value, plus a matching request carrying the
 * old value. Both sets run as a single operation on the handler for the lock scope. The request
 * property to set is found by reflection from the field's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.UpdateStrategies
{
    /// <summary>
    /// A resource row's edited field (one the server's batch update takes, by the request's
    /// property of the field's name) sent for each row as an update of the resource operation of
    /// the screen's handler; its undo sends the old values.
    /// </summary>
    [UpdateStrategy(typeof(ResourceFields), ResourceFields.Name | ResourceFields.Description | ResourceFields.Code | ResourceFields.Unit
        | ResourceFields.BaseRate | ResourceFields.State | ResourceFields.Supplier | ResourceFields.AppliedFactor | ResourceFields.TaxImpost
        | ResourceFields.BaseQuantity | ResourceFields.SellRate | ResourceFields.UnitsPerDay | ResourceFields.RateAdjustment
        | ResourceFields.CurrencyCode | ResourceFields.AutomaticFormula | ResourceFields.CarbonProfileAllocations)]
    public class UpdateResourceFields : UpdateStrategy<ResourceItemViewModel, ResourceFields>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly UpdateResourceOperation.Factory _updateOperationFactory;

        public UpdateResourceFields(IClientEventBroker clientEventBroker, UpdateResourceOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, ResourceItemViewModel[] items, ResourceFields field, object[] values, object[] oldValues)
        {
            var operationRequest = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(operationRequest, true);
            // values and oldValues are indexed alongside items. Each of the two request arrays has
            // one request per row, in the same order, and the old-value set is the one described
            // as sent on undo.
            operationRequest.OperationHandler.Execute(_updateOperationFactory(lockScope,
                items.Select((item, index) => Request(item.Id, field, values[index])).ToArray(),
                items.Select((item, index) => Request(item.Id, field, oldValues[index])).ToArray()));
        }

        /// <summary>
        /// Builds the request for one row: Fields holds the edited flag, and the property named
        /// after that flag receives the value.
        /// </summary>
        private static UpdateResourceRequest Request(Guid id, ResourceFields field, object value)
        {
            var request = new UpdateResourceRequest { Id = id, Fields = field };
            // The lookup uses the enum's ToString, so ResourceFields.BaseRate finds the request
            // property BaseRate. Each field listed on the strategy therefore needs a request
            // property of exactly that name; with no match, property is null and the SetValue call
            // below throws.
            var property = typeof(UpdateResourceRequest).GetProperty(field.ToString());
            // The carbon profile cell holds the allocation items; the request takes their profiles and multipliers.
            property.SetValue(request, value is IEnumerable<ResourceCarbonProfileAllocationItemModel> allocations
                ? allocations.Select(a => new CarbonProfileAllocationDto(a.CarbonProfileId, a.Multiplier)).ToArray()
                : ConvertIt.To(property.PropertyType, value));
            return request;
        }
    }
}
