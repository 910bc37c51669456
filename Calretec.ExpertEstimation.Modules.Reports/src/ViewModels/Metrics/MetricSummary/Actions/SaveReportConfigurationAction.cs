/*
 * Places the shared save-report-configuration action on the same report view ribbon as the refresh
 * action in this folder, adding no members of its own.
 */
#region Using Directives
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricSummary;
using Calretec.ExpertEstimation.Modules.Reports.Views;
using Calretec.ExpertEstimation.Security;
#endregion

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricSummary.Actions
{
    /// <summary>
    /// The group argument, 1 here against 0 on the refresh action, is the only attribute value that
    /// differs between the two actions of this view.
    /// </summary>
    [RibbonOwnerViewId("885D7987-5EDF-4FD2-90B9-088366211D8F")]
    [RibbonGroup(RibbonGroup.ReportImportExport, 1)]
    public class SaveReportConfigurationAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Forwards the event broker, security provider and product edition provider unchanged to
        /// the base constructor.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
