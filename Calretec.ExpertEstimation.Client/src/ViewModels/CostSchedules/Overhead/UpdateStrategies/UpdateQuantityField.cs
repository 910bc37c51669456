/*
 * Turns a quantity edit on overhead cost schedule items into a prorata operation. Update keeps the
 * rows whose quantity is editable and converts their new values to nullable decimals. If any child
 * of those rows carries a specific margin, it asks the user to confirm. On a refusal, it puts
 * every row's quantity back from oldValues and stops. Otherwise the prorata processor turns the
 * rows and values into requests, which run as one ProrataOperation through the handler obtained by
 * publishing an OperationHandlerClientRequest.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.UpdateStrategies
{
    using System;
    using System.Linq;
    using System.Windows;
    using Client.Features.Prorata;
    using Client.Features.Update;
    using ClientInfrastructure.Dialogs;
    using ClientInfrastructure.Events.Requests;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers.Interfaces;
    using Dtos.CostSchedules;
    using Extensions;
    using ExpertEstimation.Extensions;
    using Operations;

    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.Quantity)]
    public class UpdateQuantityField : UpdateStrategy<OverheadCostScheduleItemViewModel, OverheadCostScheduleItemFields>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ProrataOperation.Factory _prorataOperationFactory;
        private readonly IProrataProcessor _prorataProcessor;
        private readonly IModalDialogProvider modalDialogProvider;
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

        public UpdateQuantityField(IClientEventBroker clientEventBroker, ProrataOperation.Factory prorataOperationFactory, IProrataProcessor prorataProcessor, IModalDialogProvider modalDialogProvider, IOverheadCostScheduleProvider overheadCostScheduleProvider)
        {
            _clientEventBroker = clientEventBroker;
            _prorataOperationFactory = prorataOperationFactory;
            _prorataProcessor = prorataProcessor;
            this.modalDialogProvider = modalDialogProvider;
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
        }

        public override void Update(Guid lockScope,
            OverheadCostScheduleItemViewModel[] items,
            OverheadCostScheduleItemFields field,
            object[] values,
            object[] oldValues)
        {
            // Rows whose IsQuantityReadOnly is true are excluded; a false result ends the update
            // with no change.
            if (!Evaluate.CanUpdateField(
                items,
                field,
                i => !i.IsQuantityReadOnly,
                out var itemsToBeUpdated))
            {
                return;
            }

            // Each editable row's value is read at its index in items; null stays null and
            // anything else goes through Convert.ToDecimal, so a boxed int 3 becomes 3m. The query
            // is deferred, so the conversion runs when the processor enumerates it.
            var valuesCasted = itemsToBeUpdated.Select(item => values[Array.IndexOf(items, item)]).Select(v => v == null ? (decimal?)null : Convert.ToDecimal(v));

            if (!RemoveSpecificMargins(itemsToBeUpdated))
            {
                // The loop runs over every row in items and pairs each with oldValues at the same
                // index, restoring the quantity each had before the edit.
                for (int i = 0; i < items.Count(); i++)
                {
                    var item = items.ElementAt(i);
                    var oldQuantity = oldValues.ElementAt(i);
                    item.SetQuantity((decimal?)oldQuantity);
                }

                return;
            }

            // A null or empty result means there is nothing to send, and the method returns
            // without publishing a request.
            var proratedRequests = _prorataProcessor.Process(itemsToBeUpdated, valuesCasted);

            if (proratedRequests == null || !proratedRequests.Any())
            {
                return;
            }

            var request = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(request);

            var prorataOperation = _prorataOperationFactory.Invoke(lockScope, proratedRequests);

            request.OperationHandler.Execute(prorataOperation);
        }

        /// <summary>
        /// Returns true when no child of the given rows has a specific margin, or when the user
        /// answers Yes. The method itself changes no data.
        /// </summary>
        private bool RemoveSpecificMargins(OverheadCostScheduleItemViewModel[] itemsToUpdate)
        {
            bool anyChildSpecificMargins = false;

            foreach (var item in itemsToUpdate)
            {
                // A child is any provider item whose ParentId equals the row's Id. It has a
                // specific margin when its MarginValue is not zero or its MarginType is
                // OverrideMargin.
                if (_overheadCostScheduleProvider.Items.Where(i => i.ParentId == item.Id).Any(i => !i.MarginValue.IsZero() || i.MarginType == Enums.MarginType.OverrideMargin))
                {
                    anyChildSpecificMargins = true;
                    // One match is enough, so the scan stops and the dialog is shown at most once.
                    break;
                }
            }

            bool valuesCasted = true;

            if (anyChildSpecificMargins)
            {
                // Only a Yes answer keeps the update going; any other result returns false.
                valuesCasted = modalDialogProvider.ShowMessageBox($"Child Items depending on the selected Schedule Items are about to have their specific margins removed. \nAre you sure you want to continue?", "Specific Margin Removal", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            }

            return valuesCasted;
        }
    }
}
