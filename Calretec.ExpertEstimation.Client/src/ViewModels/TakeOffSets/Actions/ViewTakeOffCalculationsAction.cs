/*
 * Follows the take-off sets grid's selection and opens the take-off of the chosen set. Each
 * selection message updates the remembered set and makes the action recheck whether it can run. A
 * missing set adds a failure reason to those of the base class. OnExecute publishes the request
 * built by the static ViewTakeOffRequest, which the take-off sets screen also calls to open a
 * newly created set.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewActivators.Takeoff;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Actions
{
    /// <summary>
    /// Opens the take-off (calculation lines) of the focused take-off set; the take-off sets grid
    /// runs it on Enter or double click.
    /// </summary>
    [RibbonCaption("Take Off")]
    [RibbonKeyTip("T")]
    [RibbonOwnerViewId("02D0C62D-25E2-4387-8227-E5C052890B37")]
    [RibbonGlyph("Edit", IconSize.Size14)]
    [RibbonToolTip("Open the take off calculations of the selected take off set.")]
    [RibbonGroup(RibbonGroup.TakeOffSetsGeneral, 0)]
    [Privilege(typeof(ViewTakeOffCalculationsPrivilege))]
    public class ViewTakeOffCalculationsAction : ReadyAwareDirectActionBase, IButtonAction,
        IHandle<SelectionChangedClientMessage<TakeOffSetItemViewModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// This is null until the first selection message arrives, so the action cannot run before
        /// the grid reports a selection.
        /// </summary>
        private TakeOffSetItemViewModel _focusedTakeOffSet;

        public ViewTakeOffCalculationsAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // The base class reasons come first. This action's own check only adds to them.
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (_focusedTakeOffSet == null)
                {
                    // This reason is what blocks the action when nothing is focused or selected.
                    yield return Properties.Resources.NoItemSelectedErrorMessage;
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<TakeOffSetItemViewModel> message)
        {
            // The focused row wins. With no focused row, the first selected row is used, and with
            // neither the field becomes null.
            _focusedTakeOffSet = message.FocusedItem ?? message.SelectedItems.FirstOrDefault();
            // The action's ability to run depends on the remembered set, so listeners are told to
            // read CanExecuteFailedReasons again.
            NotifyCanExecuteChanged();
        }

        public override void OnExecute()
        {
            if (_focusedTakeOffSet == null)
            {
                // This guards an Execute call that bypasses the CanExecute check.
                return;
            }

            _clientEventBroker.PublishClientRequest(ViewTakeOffRequest(_focusedTakeOffSet));
        }

        /// <summary>
        /// The request that opens the take-off of the set, or brings forward the set's open
        /// take-off (the take-off screen that matches the set's context); another set's open
        /// take-off stays as it is.
        /// </summary>
        public static ViewClientRequest ViewTakeOffRequest(TakeOffSetItemViewModel takeOffSet)
        {
            // The set's id, name and reference name travel as named view parameters. The
            // activation context carries the same id, so an open take-off for this set can be
            // matched instead of opened again.
            return new ViewClientRequest(typeof(TakeOffViewModel),
                new ViewRequestParameter("takeOffSetId", takeOffSet.Id),
                new ViewRequestParameter("takeOffSetName", takeOffSet.Name),
                new ViewRequestParameter("takeOffSetReference", takeOffSet.ReferenceName))
            {
                ActivationContext = new TakeOffSetsActivationContext(takeOffSet.Id)
            };
        }
    }
}
