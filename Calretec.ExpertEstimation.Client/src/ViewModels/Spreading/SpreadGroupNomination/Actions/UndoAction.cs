/*
 * Undo command on the ribbon of the spread group allocation view, with all undo behaviour
 * inherited from UndoActionBase; only ribbon placement and the privilege are declared here.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Helpers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Spread.SpreadGroups.Allocations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroupNomination.Actions
{
    /// <summary>
    /// Shares its owner view id with RestoreLayoutAction, sits second in the home clipboard group,
    /// and is tied to UndoPrivilege.
    /// </summary>
    [RibbonOwnerViewId("DD54BBF1-5C8A-41B8-8A04-7EF48A5624BA")]
    [RibbonGroup(RibbonGroup.HomeClipboardOptions, order: 2)]
    [Privilege(typeof(UndoPrivilege))]
    public class UndoAction : UndoActionBase
    {
        /// <summary>
        /// Passes the event broker, security provider and product edition provider straight to the
        /// base class.
        /// </summary>
        public UndoAction(IClientEventBroker clientEventBroker,
                          ISecurityProvider securityProvider,
                          IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
