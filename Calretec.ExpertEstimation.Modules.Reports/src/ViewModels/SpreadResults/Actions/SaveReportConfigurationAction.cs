/*
 * Derives from the shared reports save-configuration action without changing its logic and adds
 * only attributes that place it in the FINISH_ACTIONS ribbon group of the same view as the
 * RefreshDataAction in this namespace.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults.Actions
{
    [RibbonOwnerViewId("26B082A5-08B0-4663-8ADE-E895329FFA44")]
    [RibbonGroup(RibbonGroup.FINISH_ACTIONS, 1)]
    public class SaveReportConfigurationAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Forwards the event broker, security provider and edition provider to the base
        /// constructor unchanged.
        /// </summary>
        public SaveReportConfigurationAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
