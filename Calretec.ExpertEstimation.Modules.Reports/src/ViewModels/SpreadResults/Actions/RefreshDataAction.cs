/*
 * Reuses the shared reports refresh action without changing its logic and only adds ribbon
 * placement attributes, so the inherited behaviour is tied to the view whose id is given below.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults.Actions
{
    [RibbonOwnerViewId("26B082A5-08B0-4663-8ADE-E895329FFA44")]
    [RibbonGroup(RibbonGroup.FINISH_ACTIONS, 0)]
    public class RefreshDataAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Passes all three dependencies straight to the base constructor and does no other setup.
        /// </summary>
        public RefreshDataAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
