/*
 * Declares the line paste action for cost estimates as a subclass of PasteActionBase. It is nested
 * under PasteParentSplitAction and forwards an event broker, a resource provider, the typed
 * clipboard context, security and edition providers and a clipboard manager to the base.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Index 1 in COST_ESTIMATE_CLIPBOARD places this paste action before PasteCellAction at index
    /// 2 under the same parent.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_CLIPBOARD, 1)]
    [RibbonItemParent(typeof(PasteParentSplitAction))]
    public class PasteAction : PasteActionBase
    {
        /// <summary>
        /// The base takes the event broker and resource provider before the clipboard context.
        /// PasteCellAction's base uses a different order, so these forwarding lists cannot be
        /// copied between the two classes.
        /// </summary>
        public PasteAction(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider, 
            IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, 
            IClipboardManager clipboardManager) :
            base(clientEventBroker, resourceProvider, clipboardContext, securityProvider, productEditionProvider, clipboardManager)
        {
        }

    }
}
