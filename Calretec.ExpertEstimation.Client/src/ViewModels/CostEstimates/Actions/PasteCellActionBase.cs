/*
 * Defines an abstract ribbon paste action for cost estimate grids by fixing the generic paste base
 * to cost estimate line view models and cost estimate details clipboard models. It adds no
 * behavior of its own, and its constructor hands every dependency to the generic base, so concrete
 * subclasses supply the clipboard context and services.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// These attributes set the ribbon caption, key tip, glyph and tooltip, and mark the action as
    /// not appearing on the context menu.
    /// </summary>
    [RibbonCaption("Paste Cell")]
    [RibbonKeyTip("PC")]
    [RibbonGlyph("Paste")]
    [RibbonToolTip("Paste the clipboard contents into this grid.")]
    [AppearsOnContextMenu(false)]
    public abstract class PasteCellActionBase : PasteCellActionBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>, IButtonAction
    {
        /// <summary>
        /// Protected, so only subclasses can construct it; all six dependencies are passed to the
        /// base unchanged and in the same order.
        /// </summary>
        protected PasteCellActionBase(IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext, 
            IClientEventBroker clientEventBroker, IResourceProvider resourceProvider, ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider, IClipboardManager clipboardManager) :

            base(clipboardContext, clientEventBroker, resourceProvider, securityProvider, productEditionProvider, clipboardManager)
        { }
    }
}
