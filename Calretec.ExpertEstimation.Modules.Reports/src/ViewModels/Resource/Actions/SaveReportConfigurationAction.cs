/*
 * Reuses the shared save-configuration action from ViewModels.Actions without changes and only
 * adds ribbon attributes, so every behaviour comes from the base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource.Actions
{
    /// <summary>
    /// Uses the same ReportsGeneric group and owner view id as the Resource RefreshDataAction, but
    /// with 1 where that action has 0.
    /// </summary>
    [RibbonGroup(RibbonGroup.ReportsGeneric, 1)]
    [RibbonOwnerViewId("30A208C5-019C-4F34-A2A6-03C00FFD677C")]
    public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Only forwards the event broker and the security and edition providers to the base
        /// constructor.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {

        }
    }
}
