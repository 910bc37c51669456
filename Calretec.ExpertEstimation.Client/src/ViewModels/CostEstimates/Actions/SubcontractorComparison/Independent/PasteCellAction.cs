/*
 * Adds a cell-level paste command to the subcontractor cost estimate view. PasteCellActionBase
 * receives a clipboard context typed to cost estimate lines and their details clipboard model,
 * plus the event broker, resource provider and clipboard manager.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item is placed under PasteParentSplitAction with 2 in DataSeparatedVertical, after
/// PasteAction at 1.
/// </summary>
[RibbonItemParent(typeof(PasteParentSplitAction))]
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.DataSeparatedVertical, 2)]
public class PasteCellAction : PasteCellActionBase
{
    /// <summary>
    /// The clipboard context comes first here, whereas PasteAction takes it third. The order
    /// follows PasteCellActionBase's constructor, not the sibling's.
    /// </summary>
    public PasteCellAction(
        IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
        IClientEventBroker clientEventBroker,
        IResourceProvider resourceProvider,
        ISecurityProvider securityProvider, 
        IProductEditionProvider productEditionProvider,
        IClipboardManager clipboardManager)
        : base(
            clipboardContext,
            clientEventBroker,
            resourceProvider, 
            securityProvider, 
            productEditionProvider, 
            clipboardManager)
    {
    }
}
