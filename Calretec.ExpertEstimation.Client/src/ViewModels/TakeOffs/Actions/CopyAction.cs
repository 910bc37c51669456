/*
 * Defines a ribbon copy command for take-off lines whose behaviour comes entirely from
 * CopyActionBase, closed over TakeOffLineViewModel and TakeOffClipboardModel. The class body only
 * declares a constructor, and its attributes supply the ribbon placement, text, icon and key tip
 * "C".
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Actions
{
    /// <summary>
    /// The view id and group attributes place this command at position 1 of the
    /// TakeOffLineCopyPaste group. The Privilege attribute names CopyTakeOffCalculationsPrivilege.
    /// </summary>
    [RibbonOwnerViewId("9B27CA3C-08DA-48DF-BE9B-DB45E1E7C1CD")]
    [RibbonGroup(RibbonGroup.TakeOffLineCopyPaste, 1)]
    [RibbonGlyph("Copy", IconSize.Small)]
    [RibbonCaption("Copy")]
    [RibbonToolTip("Copy the selected cells to the clipboard.")]
    [RibbonKeyTip("C")]
    [Privilege(typeof(CopyTakeOffCalculationsPrivilege))]
    public class CopyAction : CopyActionBase<TakeOffLineViewModel, TakeOffClipboardModel>
    {
        /// <summary>
        /// Passes all four dependencies unchanged to the base constructor. The clipboard context
        /// must use the same two type arguments as the base class, which the compiler enforces.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<TakeOffLineViewModel, TakeOffClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
