/*
 * Subclasses the shared refresh action from ViewModels.Actions and adds no members, so all
 * behaviour comes from the base class; the two attributes link it to a ribbon group and an owner
 * view id.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource.Actions
{
    /// <summary>
    /// Uses the same owner view id string as SaveReportConfigurationAction in this folder, with 0
    /// where that action has 1.
    /// </summary>
    [RibbonGroup(RibbonGroup.ReportsGeneric, 0)]
    [RibbonOwnerViewId("30A208C5-019C-4F34-A2A6-03C00FFD677C")]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Passes the three injected services to the base constructor unchanged.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {

        }
    }
}
