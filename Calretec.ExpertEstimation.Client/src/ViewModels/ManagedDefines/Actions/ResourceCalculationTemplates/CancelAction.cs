/*
 * Supplies the cancel-editing ribbon entry for the resource calculation templates view. It sits in
 * the ResourceCalculationTemplatesEdit group with index 1, between EditAction (0) and SaveAction
 * (2), and all three share one owner view id string. It declares no logic of its own and relies on
 * ManagedDefinesCancelActionBase.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// Represents action to cancel editing of the article using ribbon bar.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesEdit, 1)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class CancelAction : ManagedDefinesCancelActionBase
    {
        /// <summary>
        /// Passes the event broker, security provider, edition provider and cost estimate helper
        /// straight through to the base, in the same order.
        /// </summary>
        public CancelAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            ICostEstimateClientHelperService costEstimateClientHelperService) :
            base(clientEventBroker, securityProvider, productEditionProvider, costEstimateClientHelperService)
        {

        }
    }
}
