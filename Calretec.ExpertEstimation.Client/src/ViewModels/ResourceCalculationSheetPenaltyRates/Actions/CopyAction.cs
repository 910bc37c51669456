/*
 * Defines the Copy button for the penalty rate classification view's ribbon by closing
 * CopyActionBase over PenaltyRateClassificationViewModel and
 * PenaltyRateClassificationListClipboardModel. The class adds no members of its own, so what it
 * copies and how is left to the base class and the injected clipboard context. Its attributes are
 * its only other content: they bind the button to one ribbon owner view, set its caption, glyph,
 * key tip and tooltip, and tie it to a privilege.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.PenaltyClassifications;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    /// <summary>
    /// Requires CopyResourceCalculationSheetPenaltyRatesPrivilege, keeps the action off the context
    /// menu, and places it third in the ribbon's Edit group.
    /// </summary>
    [Privilege(typeof(CopyResourceCalculationSheetPenaltyRatesPrivilege))]
    [AppearsOnContextMenu(false)]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    [RibbonGroup(RibbonGroup.Edit, 3)]
    [RibbonCaption("Copy")]
    [RibbonGlyph("Copy")]
    [RibbonKeyTip("C")]
    [RibbonToolTip("Copy the selected cells to the clipboard.")]
    public class CopyAction : CopyActionBase<PenaltyRateClassificationViewModel, PenaltyRateClassificationListClipboardModel>, IButtonAction
    {
        /// <summary>
        /// Passes each dependency to the base constructor unchanged and in the same order, so the
        /// subclass holds no state of its own.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker, 
            IClipboardContext<PenaltyRateClassificationViewModel, PenaltyRateClassificationListClipboardModel> clipboardContext, 
            ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider)
            : base(
                clientEventBroker,
                clipboardContext,
                securityProvider,
                productEditionProvider)
        {
        }
    }
}
