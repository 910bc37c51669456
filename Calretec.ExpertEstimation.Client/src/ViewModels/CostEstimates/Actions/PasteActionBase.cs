/*
 * Adapts the generic paste action to cost-estimate lines and their clipboard model. It adds one
 * availability reason after the base's reasons and moves the insertion point of the base's paste
 * data to the lowest selected line number. Its dependencies pass unchanged to the generic base.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Pastes copied lines into the cost estimate above the first selected line (at the end when
    /// none is selected); only while the estimate is edited.
    /// </summary>
    [RibbonCaption("Paste")]
    [RibbonKeyTip("V")]
    [RibbonGlyph("Paste")]
    [RibbonToolTip("Paste the clipboard contents into this grid.")]
    [AppearsOnContextMenu(false)]
    public abstract class PasteActionBase : PasteActionBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>, IButtonAction
    {
        protected PasteActionBase(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider,
            IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClipboardManager clipboardManager)
            : base(clientEventBroker, resourceProvider, clipboardContext, securityProvider, productEditionProvider, clipboardManager)
        {
        }

        protected override string AlertTitle => "Cost Estimate";

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // The base reasons come first and this check adds to them. Because the iterator is
                // lazy, the edit state is read each time the sequence is enumerated, not when the
                // property is fetched.
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (!RibbonActionStateContext.MyScopeIsBeingEdited)
                {
                    yield return "Paste is only available while the cost estimate is being edited.";
                }
            }
        }

        protected override PasteData<CostEstimateLineViewModel> CreatePasteData(ClipboardContentResult content)
        {
            var pasteData = base.CreatePasteData(content);
            if (SelectedItems.Length > 0)
            {
                pasteData.InsertAtLineNumber = SelectedItems.Min(l => l.LineNumber);
            }

            return pasteData;
        }
    }
}
