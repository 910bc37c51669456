/*
 * Defines a ribbon action that creates a take-off set and then opens it. OnExecute shows a modal
 * dialog that collects a name, description, reference and attributes. It sends them to the
 * take-off set command service and keeps the new set's id in a field. When a
 * TakeOffSetAddedClientMessage with that id reaches Handle, the action publishes a view request
 * for the set's take-off view and clears the field. The set is therefore opened only after the
 * added message for it arrives, and messages for other sets are ignored. The action is read-only
 * while the project is locked or the edition is read-only.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    /// <summary>
    /// Sets Ctrl+Alt+T as the shortcut, Freeform as the lowest edition that offers the action, and
    /// the ribbon caption, tooltip, key tip and glyph.
    /// </summary>
    [Shortcut(ModifierKeys.Alt | ModifierKeys.Control, Key.T, false, Order = 2)]
    [MinimumProductEdition(Editions.Freeform)]
    [RibbonCaption("Take Off Set")]
    [RibbonToolTip("Create a new Take Off Set for the selected items.")]
    [RibbonKeyTip("TO")]
    [RibbonGlyph("TakeOffSets", IconSize.Medium)]
    public abstract class CreateTakeOffSetActionBase : 
        ReadOnlyAwareDirectActionBase,
        IHandle<TakeOffSetAddedClientMessage>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly CreateTakeOffSetViewModel.Factory _createTakeOffSetViewModelFactory;
        private readonly ITakeOffSetCommandService _takeOffSetCommandService;
        /// <summary>
        /// Id of the set this action created and has not yet opened. OnExecute sets it and Handle
        /// clears it once the view request goes out.
        /// </summary>
        private Guid? _takeOffSetIdToOpen;

        protected CreateTakeOffSetActionBase(
            ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider, 
            IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            CreateTakeOffSetViewModel.Factory createTakeOffSetViewModelFactory,
            ITakeOffSetCommandService takeOffSetCommandService) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
            _modalDialogProvider = modalDialogProvider;
            _createTakeOffSetViewModelFactory = createTakeOffSetViewModelFactory;
            _takeOffSetCommandService = takeOffSetCommandService;
        }

        private static dynamic GetDialogSettings()
        {
            dynamic wso = new ExpandoObject();

            wso.ShowInTaskbar = true;
            wso.ResizeMode = ResizeMode.NoResize;
            wso.Height = (int)(250 * 1.0);
            wso.MinHeight = (int)(250 * 1.0);
            wso.Width = (int)(400 * 1.32);
            wso.MinWidth = (int)(400 * 1.0);

            return wso;
        }

        /// <summary>
        /// Replaces the base rule: either a locked project or a read-only edition disables
        /// creation.
        /// </summary>
        protected override bool DetermineIsReadOnly()
        {
            return RibbonActionStateContext.TheProjectIsLocked || RibbonActionStateContext.TheEditionIsReadOnly;
        }

        public override void OnExecute()
        {
            var createTakeOffSetViewModel = _createTakeOffSetViewModelFactory();

            var dialogResult = _modalDialogProvider.ShowModal(createTakeOffSetViewModel);

            // Only an explicit false cancels. A null dialog result still goes on to create the
            // set.
            if (dialogResult.HasValue && (!dialogResult.Value))
            {
                return;
            }

            var takeOffSetName = createTakeOffSetViewModel.TakeOffSetName;
            var takeOffSetDescription = createTakeOffSetViewModel.TakeOffSetDescription;
            var takeOffSetReference = createTakeOffSetViewModel.TakeOffSetReference;
            // Copies the selected attributes into a list so the request holds the selection as it
            // stood when the dialog closed.
            var takeOffSetAttributes = createTakeOffSetViewModel.SelectedAttributes.ToList();

            var createTakeOffSetResponse = _takeOffSetCommandService
	            .AddTakeOffSetWithDetails(new CreateTakeOffSetRequest
	            {
		            Name = takeOffSetName,
		            Description = takeOffSetDescription,
		            Reference = takeOffSetReference,
		            Attributes = takeOffSetAttributes
	            });

            // Kept so Handle opens only the set created here, not sets added elsewhere.
            _takeOffSetIdToOpen = createTakeOffSetResponse.NewTakeOffSet.Id;
        }

        public void Handle(TakeOffSetAddedClientMessage message)
        {
            // Messages for any other set leave the field unchanged, so a later matching message
            // can still open the view.
            if (_takeOffSetIdToOpen == message.TakeOffSetId)
            {
                // Opens TakeOffViewModel with the set's id, name and reference, all taken from the
                // message.
                _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(TakeOffViewModel),
                    new ViewRequestParameter("takeOffSetId", message.TakeOffSetId),
                    new ViewRequestParameter("takeOffSetName", message.NewTakeOffSetName),
                    new ViewRequestParameter("takeOffSetReference", message.NewTakeOffSetReferenceName)));
                // Cleared so a repeat of the same message does not open the view again.
                _takeOffSetIdToOpen = null;
            }
        }
    }
}
