/*
 * Places the shared refresh-data report action on one report view's ribbon; the class adds no
 * members, so its behavior comes from the base class and its placement from the attributes.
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
    /// The view id equals the one on the save-configuration action beside it, and the group
    /// argument is 0 here against 1 there; the base is written with its full namespace because the
    /// bare name would resolve to this class itself.
    /// </summary>
    [RibbonOwnerViewId("885D7987-5EDF-4FD2-90B9-088366211D8F")]
    [RibbonGroup(RibbonGroup.ReportImportExport, 0)]
    public class RefreshDataAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Forwards all three dependencies unchanged to the base constructor.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
