/*
 * Handles pasting clipboard content into a grid as whole rows. The action keeps the selection most
 * recently reported for its own lock scope: the selected rows, the focused column and the focused
 * row index. On execute it reads the clipboard and warns if nothing is there. It then builds a
 * PasteData from that content and the stored selection, asks the clipboard context whether the
 * paste is allowed, and only then pastes. Subclasses can change the paste data and the alert
 * title, and the cell variant replaces the execute step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Pastes the clipboard contents as rows into the grid through the grid's clipboard context.
    /// The target rows and the focused column come from the grid's SelectionChangedClientMessage;
    /// pasting changes the grid, so it is refused on read-only items.
    /// </summary>
    public abstract class PasteActionBase<TItemViewModel, TClipboardModel> : ReadOnlyAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<TItemViewModel>>
    {
        /// <summary>
        /// All dependencies are stored for use by subclasses; only the security and edition
        /// providers are passed to the base.
        /// </summary>
        protected PasteActionBase(
            IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            IClipboardContext<TItemViewModel, TClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClipboardManager clipboardManager)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            ResourceProvider = resourceProvider;
            ClipboardContext = clipboardContext;
            ClipboardManager = clipboardManager;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected IResourceProvider ResourceProvider { get; }

        protected IClipboardContext<TItemViewModel, TClipboardModel> ClipboardContext { get; }

        protected IClipboardManager ClipboardManager { get; }

        /// <summary>
        /// Starts as an empty array rather than null, so a paste made before any selection message
        /// still has a non-null set of targets.
        /// </summary>
        protected TItemViewModel[] SelectedItems { get; private set; } = Array.Empty<TItemViewModel>();

        protected string FocusedColumnFieldName { get; private set; }

        protected int FocusedItemIndex { get; private set; }

        /// <summary>
        /// Title of the alerts this action raises.
        /// </summary>
        protected virtual string AlertTitle => "Paste";

        /// <summary>
        /// The clipboard context gets the same scope as the action, which keeps the two of them
        /// working on the same grid.
        /// </summary>
        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            ClipboardContext.SetLockScope(lockScope);
        }

        public void Handle(SelectionChangedClientMessage<TItemViewModel> message)
        {
            // Selection messages from other scopes are ignored, so another grid cannot change this
            // action's targets.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // Null entries are removed here so that later code never receives a null target row.
            SelectedItems = message.SelectedItems.Where(i => i != null).ToArray();
            FocusedColumnFieldName = message.FocusedColumnFieldName;
            FocusedItemIndex = message.FocusedItemIndex;
            // The selection affects whether the action can run, so its availability is checked
            // again.
            NotifyCanExecuteChanged();
        }

        /// <summary>
        /// The paste of the current clipboard contents onto the selected rows.
        /// </summary>
        protected virtual PasteData<TItemViewModel> CreatePasteData(ClipboardContentResult content)
        {
            return new PasteData<TItemViewModel>
            {
                Format = content.ClipboardDataFormats,
                ClipboardText = content.ClipboardText,
                Field = FocusedColumnFieldName,
                Targets = SelectedItems,
                InsertAtLineNumber = FocusedItemIndex + 1
            };
        }

        public override void OnExecute()
        {
            var content = ClipboardManager.GetCurrentClipboardContents().GetContent();
            // The clipboard counts as empty only when it has no known format and its text is null
            // or empty.
            if (content.ClipboardDataFormats == ClipboardDataFormats.None && string.IsNullOrEmpty(content.ClipboardText))
            {
                Alert.OfWarning(AlertTitle, "The clipboard is empty.");
                return;
            }

            var pasteData = CreatePasteData(content);
            // The context decides whether the content suits these targets, and Paste is called
            // only after it agrees.
            if (!ClipboardContext.CanPaste(pasteData))
            {
                Alert.OfWarning(AlertTitle, "The clipboard contents can't be pasted here.");
                return;
            }

            ClipboardContext.Paste(pasteData);
        }
    }
}
