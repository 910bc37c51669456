/*
 * Ribbon command that restores the grid layout of the spread group allocation view; its behaviour
 * comes entirely from RestoreLayoutActionBase, and this class only supplies ribbon metadata and
 * passes its dependencies through.
 */
using System.Windows;

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Spread.SpreadGroups;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroupNomination.Actions
{
    /// <summary>
    /// The owner view id ties this button to the same view as UndoAction, and the group attribute
    /// places it first among the info bar options.
    /// </summary>
    [RibbonCaption("Restore Layout")]
    [RibbonGlyph("RestoreLayout",ClientInfrastructure.Content.IconSize.Large14X14)]
    [RibbonKeyTip("RL")]
    [RibbonOwnerViewId("DD54BBF1-5C8A-41B8-8A04-7EF48A5624BA")]
    [RibbonToolTip("Restore the Spread Group Allocation layout.")]
    [RibbonGroup(RibbonGroup.SectionInfoBarOptions, order: 1)]
    public class RestoreLayoutAction  : RestoreLayoutActionBase
    {
        /// <summary>
        /// Forwards all four dependencies unchanged to the base class.
        /// </summary>
        public RestoreLayoutAction(IClientEventBroker clientEventBroker,
                                         IGridLayoutManager gridLayoutManager,
                                         ISecurityProvider securityProvider,
                                         IProductEditionProvider productEditionProvider) : base(clientEventBroker, 
            gridLayoutManager,
            securityProvider,
            productEditionProvider)
        {
        }
    }
}
