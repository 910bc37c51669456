/*
 * Adds the main paste command to the subcontractor cost estimate view. PasteActionBase receives
 * the event broker, resource provider, clipboard manager and a clipboard context of the same
 * generic type the copy action uses.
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
/// PasteParentSplitAction is named as the parent, with 1 in DataSeparatedVertical. PasteCellAction
/// shares that parent with 2.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonItemParent(typeof(PasteParentSplitAction))]
[RibbonGroup(RibbonGroup.DataSeparatedVertical, 1)]
public class PasteAction : PasteActionBase
{
    /// <summary>
    /// The parameter order differs from PasteCellAction's, but each constructor matches its own
    /// base signature. Reordering here without changing the base would pass arguments to the wrong
    /// parameters or fail to compile.
    /// </summary>
    public PasteAction(IClientEventBroker clientEventBroker,
        IResourceProvider resourceProvider,
        IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
        ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
        IClipboardManager clipboardManager
    ) : base(
        clientEventBroker,
        resourceProvider,
        clipboardContext,
        securityProvider,
        productEditionProvider, 
        clipboardManager)
    {
    }
}
