/*
 * Applies an edit to the quantity field of direct cost schedule items. It keeps only items whose
 * quantity is editable and asks the user to confirm when any child item carries a specific margin.
 * If the user agrees, the new quantities become prorata requests, which run as a prorata operation
 * through an operation handler obtained by publishing a client request under the given lock scope.
 * If the user declines, quantities are restored from the old values and nothing is sent.
 */
using System;
using System.Linq;
using System.Windows;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.UpdateStrategies
{
    [UpdateStrategy(typeof(DirectCostScheduleItemFields), DirectCostScheduleItemFields.Quantity)]
    public class UpdateQuantityField : UpdateStrategy<DirectCostScheduleItemViewModel, DirectCostScheduleItemFields>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ProrataOperation.Factory _prorataOperationFactory;
        private readonly IProrataProcessor _prorataProcessor;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly IModalDialogProvider _modalDialogProvider;

        public UpdateQuantityField(IClientEventBroker clientEventBroker,
                                    ProrataOperation.Factory prorataOperationFactory,
                                    IProrataProcessor prorataProcessor,
                                    IDirectCostScheduleProvider directCostScheduleProvider,
                                    IModalDialogProvider modalDialogProvider)
        {
            _clientEventBroker = clientEventBroker;
            _prorataOperationFactory = prorataOperationFactory;
            _prorataProcessor = prorataProcessor;
            _directCostScheduleProvider = directCostScheduleProvider;
            _modalDialogProvider = modalDialogProvider;
        }

        public override void Update(Guid lockScope, DirectCostScheduleItemViewModel[] items,
            DirectCostScheduleItemFields field, object[] values, object[] oldValues
        )
        {
            // The predicate admits items whose quantity isn't read-only; when the check fails, the
            // edit is dropped without restoring any value.
            if (!Evaluate.CanUpdateField(items, field, i => !i.IsQuantityReadOnly, out var allowedItems))
            {
                return;
            }

            // Each allowed item's new value is found by its index in the original items array, so
            // values must be parallel to items. Null stays null and anything else goes through
            // Convert.ToDecimal. The query is deferred and is only enumerated when the prorata
            // processor reads it.
            var quantityValues = allowedItems.Select(item => values[Array.IndexOf(items, item)]).Select(v => v == null ? (decimal?)null : Convert.ToDecimal(v));

            if (!RemoveSpecificMargins(allowedItems))
            {
                // On refusal, every item in the original array is reset from oldValues at the same
                // index, not just the allowed ones, so oldValues must hold a decimal or null for
                // each item.
                for (var i = 0; i < items.Count(); i++)
                {
                    var item = items.ElementAt(i);
                    var oldValue = oldValues.ElementAt(i);

                    item.SetQuantity((decimal?)oldValue);
                }

                return;
            }


            var prorataRequests = _prorataProcessor.Process(allowedItems, quantityValues);

            // No prorata requests means no change to apply, so no operation handler is requested.
            if (prorataRequests == null || !prorataRequests.Any())
            {
                return;
            }
            var request = new OperationHandlerClientRequest(lockScope);

            // The handler is read from request.OperationHandler right after publishing, so
            // handling the published request must have set it.
            _clientEventBroker.PublishClientRequest(request, true);

            var operation = _prorataOperationFactory(lockScope, prorataRequests);
            request.OperationHandler.Execute(operation);
        }

        #region [ Private: Methods ]

        /// <summary>
        /// Returns true when no child item has a non-zero margin or an override margin type, or
        /// when the user answers Yes; the dialog defaults to No. Children are found among all
        /// provider items by ParentId equal to a selected item's Id, and the search stops at the
        /// first match.
        /// </summary>
        private bool RemoveSpecificMargins(DirectCostScheduleItemViewModel[] itemsToUpdate)
        {
            var decision = false;

            foreach (var item in itemsToUpdate)
            {
                if (_directCostScheduleProvider.Items.Where(i => i.ParentId == item.Id)
                    .Any(i => !i.MarginValue.IsZero() || i.MarginType == MarginType.OverrideMargin))
                {
                    decision = true;
                    break;
                }
            }

            var userResponse = true;

            if (decision)
            {
                userResponse = _modalDialogProvider.ShowMessageBox("Child Items depending on the selected Schedule Items are about to have their specific margins removed. \nAre you sure you want to continue?",
                    "Specific Margin Removal", MessageBoxButton.YesNo, MessageBoxImage.None,
                    MessageBoxResult.No) == MessageBoxResult.Yes;
            }

            return userResponse;
        }

        #endregion
    }
}
