/*
 * A ribbon and keyboard action that adds a new penalty rate classification to the end of the
 * grid's line items. It fetches the line-item collection through the base class, which publishes a
 * request under the action's LockScope. It then adds a view model built by the injected factory
 * from that same LockScope. It sets OnlyExecutesWhenInEditMode to true, so the base class's
 * edit-mode gate applies to it.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using System.Windows.Input;
using Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.PenaltyClassifications;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    [RibbonGroup(RibbonGroup.GridEditActions, 0)]
    [RibbonGlyph("AddItem", IconSize.Size14x14)]
    [RibbonCaption("Add Item")]
    [Privilege(typeof(EditResourceCalculationSheetPenaltyRatesPrivilege))]
    [Shortcut(ModifierKeys.Control | ModifierKeys.Shift, Key.OemPlus)]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    [RibbonKeyTip("A")]
    [RibbonToolTip("Add a Penalty Rate Classification at the end of the list.")]
    public class AddPenaltyRateClassificationAction : PenaltyRateClassificationActionBase, IButtonAction
    {
        /// <summary>
        /// Factory delegate that creates a new row view model from a lock scope.
        /// </summary>
        private readonly PenaltyRateClassificationViewModel.Factory _factory;


        public AddPenaltyRateClassificationAction(IClientEventBroker clientEventBroker, PenaltyRateClassificationViewModel.Factory factory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _factory = factory;
        }

        protected override bool OnlyExecutesWhenInEditMode => true;
        public override void OnExecute()
        {
            // Add places the new row last, as the tooltip describes. The factory receives the same
            // LockScope that was used to fetch the collection.
            GetLineItems().Add(_factory(LockScope));
        }
    }
}
