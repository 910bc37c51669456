/*
 * Binds the shared save-report-configuration action from ViewModels.Actions to the same view as
 * this folder's refresh action, without adding any behaviour. Both use the owner view ID and the
 * ReportPerformanceIndicatorDetails group. The group's second argument is 1 here and 0 for the
 * refresh action.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricDetails.Actions
{
    /// <summary>
    /// Действие "Сохранить конфигурацию отчета"
    /// </summary>
    [RibbonOwnerViewId("E2078F90-A744-4034-9825-3084644491A9")]
    [RibbonGroup(RibbonGroup.ReportPerformanceIndicatorDetails,
        1)]
    public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Forwards all three services to the base constructor unchanged and stores nothing itself.
        /// A change to the base constructor's parameters needs the same edit here and in the three
        /// sibling actions.
        /// </summary>
        public SaveReportConfigurationAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
