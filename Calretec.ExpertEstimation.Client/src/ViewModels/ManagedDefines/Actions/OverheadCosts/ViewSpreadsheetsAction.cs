/*
 * Places ViewSpreadsheetsActionBase at index 0 of the overhead costs tools group, under an owner
 * view ID of its own. The class adds no behaviour, so everything the action does comes from the
 * base class.
 */
#region using...

using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts {
    /// <summary>
    ///     ViewModel that represents the View Spreadsheet action.
    /// </summary>
    [RibbonGroup(RibbonGroup.ManagedDefinesOverheadCostsToolsGroup, 0)]
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    public class ViewSpreadsheetsAction : ViewSpreadsheetsActionBase {
        #region Constructors...

        /// <summary>
        /// The three injected services go straight to the base in the order they arrive. This class
        /// keeps no state and makes no checks of its own.
        /// </summary>
        public ViewSpreadsheetsAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider) {
        }

        #endregion
    }
}
