/*
 * Puts the general refresh-data action on one ribbon view and group. It adds no behaviour of its
 * own and hands its three services to the base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations.Actions
{
    [RibbonOwnerViewId("BDB4C4A5-05F6-4A82-A8B5-0F150DA56ED0")]
    [RibbonGroup(RibbonGroup.M3Calculation, 0)]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
