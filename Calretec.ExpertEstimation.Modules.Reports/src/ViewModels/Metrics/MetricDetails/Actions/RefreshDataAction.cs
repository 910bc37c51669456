/*
 * Binds the shared refresh action from ViewModels.Actions to a second report view's ribbon without
 * adding any behaviour. The owner view ID and the ReportPerformanceIndicatorDetails group in the
 * attributes are the only things that set it apart from the other refresh action.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricDetails.Actions
{
    /// <summary>
    /// Действие "Обновить"
    /// </summary>
    [RibbonOwnerViewId("E2078F90-A744-4034-9825-3084644491A9")]
    [RibbonGroup(RibbonGroup.ReportPerformanceIndicatorDetails, 
        0)]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Passes the event broker, security provider and edition provider straight to the base
        /// constructor. No fields are kept here, so the parameters must match the base
        /// constructor's exactly.
        /// </summary>
        public RefreshDataAction(
            IClientEventBroker clientEventBroker, 
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
