/*
 * Overhead cost variant of the managed defines cancel action. It adds no members, so everything it
 * does is inherited from ManagedDefinesCancelActionBase, and the file only fixes its ribbon
 * placement and constructor dependencies.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts
{
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [RibbonGroup(RibbonGroup.OverheadCostsDefinesEdit, 1)]
    public class CancelAction : ManagedDefinesCancelActionBase
    {
        /// <summary>
        /// Forwards all four dependencies, including the cost estimate helper service, to the base
        /// in their declared order.
        /// </summary>
        public CancelAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            ICostEstimateClientHelperService costEstimateClientHelperService) : base(
            clientEventBroker,
            securityProvider,
            productEditionProvider,
            costEstimateClientHelperService)
        {
        }
    }
}
