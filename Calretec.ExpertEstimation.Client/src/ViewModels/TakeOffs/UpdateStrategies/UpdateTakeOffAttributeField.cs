/*
 * Applies numeric take-off attribute edits to lines. Values arrive as KeyValuePair<Guid, object>
 * entries, one per line in item order, keyed by attribute id. They are checked for numeric content
 * first, then converted to decimal and packed into UpdateTakeOffLineModel lists of new values and,
 * when given, old values. Invalid input raises an error alert and returns before any operation is
 * built. Otherwise the lists go to the update operation factory, and the resulting operation runs
 * through the handler obtained from the event broker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.UpdateStrategies
{
    [UpdateStrategy(typeof(TakeOffLineFields), TakeOffLineFields.TakeOffAttribute)]
    public class UpdateTakeOffAttributeField : UpdateStrategy<TakeOffLineViewModel, TakeOffLineFields>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly UpdateTakeOffLineOperation.Factory _updateOperationFactory;

        public UpdateTakeOffAttributeField(
            IClientEventBroker clientEventBroker,
            UpdateTakeOffLineOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        /// <summary>
        /// Returns true for null input or input with no KeyValuePair&lt;Guid, object&gt; entries.
        /// It also returns true when any entry's value is neither a decimal nor a null, empty or
        /// parseable string. Entries of other types are skipped by OfType. Example: "12.5" and null
        /// pass, and "abc" fails.
        /// </summary>
        private bool ContainsInvalidData(object[] values)
        {
            if (values == null)
            {
                return true;
            }

            var dictionaryValues = values.OfType<KeyValuePair<Guid, object>>().ToArray();

            if (dictionaryValues.IsNullOrEmpty())
            {
                return true;
            }

            return !dictionaryValues.All(kvp =>
            {
                // A boxed decimal passes at once. A null value fails this test and then passes
                // below as a null string.
                if (kvp.Value as decimal? != null)
                {
                    return true;
                }

                // This parse and the later Convert.ToDecimal both use the current culture for the
                // decimal separator.
                return string.IsNullOrEmpty((string)kvp.Value) || decimal.TryParse(kvp.Value as string, out _);
            });
        }

        public override void Update(
            Guid lockScope,
            TakeOffLineViewModel[] items,
            TakeOffLineFields field,
            object[] values,
            object[] oldValues)
        {
            var oldValuesUpdateAction = new List<UpdateTakeOffLineModel>();
            var newValuesUpdateAction = new List<UpdateTakeOffLineModel>();

            if (ContainsInvalidData(values))
            {
                Alert.OfError("Invalid Take Off Attribute Data", "Unable to determine a numerical value from the new values.");
                return;
            }

            // An empty oldValues array is handled the same way as null, so no old-value models are
            // produced.
            if (oldValues != null && oldValues.Any())
            {
                for (var index = 0; index < items.Count(); index++)
                {
                    // Rows are rebuilt on each pass. Entry i of each filtered row is paired with
                    // items[i], so entries of other types that OfType drops change which pair
                    // lands at each index.
                    var oldValuesRow = oldValues.OfType<KeyValuePair<Guid, object>>().ToArray();
                    var newValuesRow = values.OfType<KeyValuePair<Guid, object>>().ToArray();

                    // Each model targets a single attribute on one line; a null value stays null
                    // rather than becoming zero.
                    oldValuesUpdateAction.Add(new UpdateTakeOffLineModel
                    {
                        Id = items[index].Id,
                        Fields = TakeOffLineFields.TakeOffAttribute,
                        Attributes = new Dictionary<Guid, decimal?>
                        {
                            { oldValuesRow[index].Key, oldValuesRow[index].Value == null ? (decimal?)null : Convert.ToDecimal(oldValuesRow[index].Value) }
                        }
                    });

                    newValuesUpdateAction.Add(new UpdateTakeOffLineModel
                    {
                        Id = items[index].Id,
                        Fields = TakeOffLineFields.TakeOffAttribute,
                        Attributes = new Dictionary<Guid, decimal?>
                        {
                            { newValuesRow[index].Key, newValuesRow[index].Value == null ? (decimal?)null : Convert.ToDecimal(newValuesRow[index].Value) }
                        }
                    });
                }
            }
            else
            {
                // Without old values only new-value models are built, and the old-value list
                // passed to the factory stays empty.
                for (var index = 0; index < items.Count(); index++)
                {
                    var newValuesRow = values.OfType<KeyValuePair<Guid, object>>().ToArray();

                    newValuesUpdateAction.Add(new UpdateTakeOffLineModel
                        {
                            Id = items[index].Id,
                            Fields = TakeOffLineFields.TakeOffAttribute,
                            Attributes = new Dictionary<Guid, decimal?>
                            {
                                { newValuesRow[index].Key, newValuesRow[index].Value == null ? (decimal?)null : Convert.ToDecimal(newValuesRow[index].Value) }
                            }
                        }
                    );
                }
            }

            // Publishing the request fills OperationHandler, which is used once the operation is
            // built.
            var operationHandlerClientRequest = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(operationHandlerClientRequest);

            var operation = _updateOperationFactory(lockScope, newValuesUpdateAction.ToList(), oldValuesUpdateAction.ToList());
            operationHandlerClientRequest.OperationHandler.Execute(operation);
        }
    }
}
