/*
 * Pastes clipboard values into single cells instead of whole rows. It adds a rule that a column
 * must be focused, checks that the content is fit for a cell paste, then asks the context's
 * CanPasteCell before calling PasteCell. It uses the same PasteData as the row paste, but does not
 * run the base's empty-clipboard check.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Pastes one column of clipboard values into the focused column of the selected rows,
    /// through the grid's clipboard context.
    /// </summary>
    public abstract class PasteCellActionBase<TItemViewModel, TClipboardModel> : PasteActionBase<TItemViewModel, TClipboardModel>
    {
        /// <summary>
        /// Takes the clipboard context first and passes every dependency unchanged to the row-paste
        /// base.
        /// </summary>
        protected PasteCellActionBase(
            IClipboardContext<TItemViewModel, TClipboardModel> clipboardContext,
            IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClipboardManager clipboardManager)
            : base(clientEventBroker, resourceProvider, clipboardContext, securityProvider, productEditionProvider, clipboardManager)
        {
        }

        /// <summary>
        /// Every reason from the base is given first, followed by this one.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // A column field is needed because the values go into that one column of each
                // selected row.
                if (string.IsNullOrEmpty(FocusedColumnFieldName))
                {
                    yield return "No cell is focused.";
                }
            }
        }

        public override void OnExecute()
        {
            var content = ClipboardManager.GetCurrentClipboardContents().GetContent();
            // This check replaces the base's empty-clipboard warning; content that fails it is
            // never turned into paste data.
            if (!content.IsDataValidForPasteCell())
            {
                Alert.OfWarning(AlertTitle, "Only a single column of values can be pasted into cells.");
                return;
            }

            // The paste data is built by the base's CreatePasteData, so any override of it applies
            // here too.
            var pasteData = CreatePasteData(content);
            // This gate is for cell pastes, separate from the context's CanPaste check used for
            // row pastes.
            if (!ClipboardContext.CanPasteCell(pasteData))
            {
                Alert.OfWarning(AlertTitle, "The clipboard contents can't be pasted into this column.");
                return;
            }

            ClipboardContext.PasteCell(pasteData);
        }
    }
}
