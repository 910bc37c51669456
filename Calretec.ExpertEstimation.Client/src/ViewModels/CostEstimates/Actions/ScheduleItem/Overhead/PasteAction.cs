/*
 * Adds this view's ribbon placement to PasteActionBase. It supplies a clipboard context that pairs
 * CostEstimateLineViewModel with CostEstimateDetailsClipboardModel, together with the clipboard
 * manager, event broker and resource provider.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Nested under PasteParentSplitAction in CopyPaste_Paste with number 1. PasteCellAction shares
    /// that parent and group with number 2.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.CopyPaste_Paste, 1)]
    [RibbonItemParent(typeof(PasteParentSplitAction))]
    public class PasteAction : PasteActionBase
    {
        /// <summary>
        /// Forwards the six arguments to the base in the order received. Here the event broker
        /// comes first, whereas PasteCellAction takes the clipboard context first.
        /// </summary>
        public PasteAction(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider,
            IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClipboardManager clipboardManager)
            : base(clientEventBroker, resourceProvider, clipboardContext, securityProvider, productEditionProvider, clipboardManager)
        {
        }
    }
}
