/*
 * Registers PasteCellActionBase for this view. It uses the same clipboard context type, clipboard
 * manager, event broker and resource provider as PasteAction, but hands them to a different base.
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
    /// Second child of PasteParentSplitAction in CopyPaste_Paste, numbered 2 after PasteAction at
    /// 1.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.CopyPaste_Paste, 2)]
    [RibbonItemParent(typeof(PasteParentSplitAction))]
    public class PasteCellAction : PasteCellActionBase
    {
        /// <summary>
        /// The parameter order differs from PasteAction's, with the clipboard context first. Each
        /// argument still goes to the base in the order received, so both lists must match
        /// PasteCellActionBase exactly.
        /// </summary>
        public PasteCellAction(
            IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
            IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClipboardManager clipboardManager)
            : base(clipboardContext, clientEventBroker, resourceProvider, securityProvider, productEditionProvider, clipboardManager)
        {
        }
    }
}
