/*
 * The Ctrl+Delete and ribbon action that removes the selected penalty rate classifications. It
 * handles selection-changed messages for this view model type, keeps the latest selected items,
 * and signals that its ability to execute may have changed. It gives a reason not to execute when
 * no selection has been reported yet, or when any selected item has a read-only name. On execution
 * it fetches the line items through the base class and removes each selected item from them.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.PenaltyClassifications;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    [Shortcut(ModifierKeys.Control, Key.Delete)]
    [RibbonCaption("Remove Item")]
    [RibbonToolTip("Remove the currently-selected item(s).")]
    [RibbonGlyph("RemoveItem", IconSize.Size14x14)]
    [RibbonGroup(RibbonGroup.GridEditActions, 1)]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    [Privilege(typeof(EditResourceCalculationSheetPenaltyRatesPrivilege))]
    [RibbonKeyTip("RI")]
    public class RemovePenaltyRateClassificationAction : PenaltyRateClassificationActionBase, IButtonAction, IHandle<SelectionChangedClientMessage<PenaltyRateClassificationViewModel>>
    {
        /// <summary>
        /// This field is null until the first selection message arrives. After that it may be an
        /// empty array, which produces neither of the selection reasons below.
        /// </summary>
        private PenaltyRateClassificationViewModel[] _selectedRateClassificationClassifications;

        public RemovePenaltyRateClassificationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        protected override bool OnlyExecutesWhenInEditMode => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                    yield return reason;

                // This reason is raised only when no selection message has been handled yet. An
                // empty selection does not raise it.
                if (_selectedRateClassificationClassifications is null)
                    yield return Properties.Resources.NoPenaltyRateClassificationsSelected;

                if (!(_selectedRateClassificationClassifications is null) && _selectedRateClassificationClassifications.Any())
                {
                    // Example: if three rows are selected and one has IsNameReadOnly set, the
                    // CantRemoveLineOne reason is added for the whole selection.
                    if (_selectedRateClassificationClassifications.Any(l => l.IsNameReadOnly))
                        yield return Properties.Resources.CantRemoveLineOne;
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<PenaltyRateClassificationViewModel> clientMessage)
        {
            // The stored array is replaced rather than merged, so it always reflects the most
            // recent message.
            _selectedRateClassificationClassifications = clientMessage.SelectedItems;
            // Signals a possible change because CanExecuteFailedReasons depends on the stored
            // selection.
            NotifyCanExecuteChanged();
        }

        public override void OnExecute()
        {
            // The collection is fetched again on every execution instead of being kept in a field.
            var data = GetLineItems();
            // Each stored item is passed to Remove on the collection fetched for this call.
            foreach (var item in _selectedRateClassificationClassifications)
                data.Remove(item);
        }
    }
}
