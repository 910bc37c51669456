/*
 * Writes one edited date column of quantities for several activity rows as a single undoable
 * operation. The public Update runs the private Update inside ValidateAndUpdate. The private
 * Update asks the event broker for the scenario id and for the operation handler, both keyed by
 * lockScope. It then builds one request per item and passes them to an operation made by the
 * factory.
 */
using Calretec.ExpertEstimation.Client.Features.Update;
using System.Linq;
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Operations;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.UpdateStrategies
{
    public abstract class UpdateQuantityField<TViewModel> : UpdateStrategy<TViewModel, DateTime> where TViewModel : IQuantitiesOverTimeItemViewModel
    {
        readonly IClientEventBroker _clientEventBroker;
        readonly UpdateQuantityOperation.Factory _operationFactory;

        protected UpdateQuantityField(IClientEventBroker clientEventBroker, UpdateQuantityOperation.Factory operationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _operationFactory = operationFactory;
        }

        /// <summary>
        /// Here field is the date of the edited column, and values lines up with items by position.
        /// </summary>
        public override void Update(Guid lockScope, TViewModel[] items, DateTime field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () => Update(lockScope, field, items, values));
        }

        void Update(Guid lockScope, DateTime date, TViewModel[] items, object[] values)
        {
            var scenarioRequest = new GetParentIdClientRequest(lockScope);

            // Id is read right after publishing, so the code relies on the request being answered
            // during this call.
            _clientEventBroker.PublishClientRequest(scenarioRequest, true);

            var scenarioId = scenarioRequest.Id;

            // Null stays null, which clears the cell. Other values go through Convert.ToDecimal,
            // so numeric types and strings parsed with the current culture are accepted.
            var decimalValues = values.Select(v => v == null ? (decimal?)null : Convert.ToDecimal(v)).ToArray();

            var itemsToUpdate = items.Select((item, index) => new UpdateQuantityRequestDto(scenarioId, item.ActivityId, date, decimalValues[index]));

            // The array is created empty, so each of its entries is null.
            var oldQuantities = new UpdateQuantityRequestDto[items.Length];

            var operationHandlerrequest = new OperationHandlerClientRequest(lockScope);

            _clientEventBroker.PublishClientRequest(operationHandlerrequest, true);

            var updateOperation = _operationFactory(lockScope, itemsToUpdate.ToArray(), oldQuantities);

            operationHandlerrequest.OperationHandler.Execute(updateOperation);
        }
    }
}
