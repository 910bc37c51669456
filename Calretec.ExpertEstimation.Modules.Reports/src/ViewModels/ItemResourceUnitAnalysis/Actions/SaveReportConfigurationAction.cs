/*
 * Binds the shared save-report-configuration action from ViewModels.Actions to a report view's
 * ribbon without adding any behaviour. Its owner view ID and ReportItemResourceUnitAnalysis group
 * are the same as the refresh action in this folder. Only the group's second argument differs: 1
 * here, 0 there.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ItemResourceUnitAnalysis.Actions
{
    /// <summary>
    /// Действие "Сохранить конфигурацию отчета"
    /// </summary>
    [RibbonOwnerViewId("CB88838E-4B5B-4982-B967-2B968E851654")]
    [RibbonGroup(RibbonGroup.ReportItemResourceUnitAnalysis,
        1)]
    public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Forwards all three services to the base constructor unchanged and stores nothing itself.
        /// Any change to the base constructor's signature must be mirrored here, as in the matching
        /// refresh action.
        /// </summary>
        public SaveReportConfigurationAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
