/*
 * Binds the shared refresh-data action to the user column report's ribbon, mirroring the to-do
 * list version but with a different group and owner view identifier; the class adds no behavior.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using RefreshDataActionBase = Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.RefreshDataAction;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.UserColumns.Actions
{
    /// <summary>
    /// Aliasing the base keeps the name RefreshDataAction free for this class without the class
    /// naming itself as its base.
    /// </summary>
    [RibbonGroup(RibbonGroup.UserColumnReport, 0), RibbonOwnerViewId("8C3543A6-97E1-4429-AEE2-FD29D79B8481")]
    public class RefreshDataAction : RefreshDataActionBase
    {
        public RefreshDataAction(IClientEventBroker clientEventBroker,
                                 ISecurityProvider securityProvider,
                                 IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
