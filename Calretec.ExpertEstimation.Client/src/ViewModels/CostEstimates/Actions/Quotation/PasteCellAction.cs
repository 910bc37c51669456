/*
 * Declares the cell paste action for cost estimates as a subclass of PasteCellActionBase. It takes
 * the same six dependencies as PasteAction and forwards them to its base in that base's own order.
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
    /// This action is the second child of PasteParentSplitAction, at index 2 in
    /// COST_ESTIMATE_CLIPBOARD.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_CLIPBOARD, 2)]
    [RibbonItemParent(typeof(PasteParentSplitAction))]
    public class PasteCellAction : PasteCellActionBase
    {
        /// <summary>
        /// Here the clipboard context comes first, ahead of the event broker and resource provider.
        /// The clipboard context and clipboard manager have different types, so swapping them fails
        /// to compile rather than silently misbinding.
        /// </summary>
        public PasteCellAction(IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext, 
            IClientEventBroker clientEventBroker, IResourceProvider resourceProvider, 
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, 
            IClipboardManager clipboardManager) : base(clipboardContext, clientEventBroker, resourceProvider, securityProvider, productEditionProvider, clipboardManager)
        {
        }
    }
}
