/*
 * Binds the shared save-report-configuration action to the user column report's ribbon; only the
 * attributes set it apart from the base and from the to-do list counterpart.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using SaveReportConfigurationActionBase = Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.UserColumns.Actions
{
    /// <summary>
    /// Shares its owner view identifier with this report's refresh action and takes 1 as the second
    /// group argument where refresh takes 0.
    /// </summary>
    [RibbonGroup(RibbonGroup.UserColumnReport, 1), RibbonOwnerViewId("8C3543A6-97E1-4429-AEE2-FD29D79B8481")]
    public class SaveReportConfigurationAction : SaveReportConfigurationActionBase
    {
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker,
                                             ISecurityProvider securityProvider,
                                             IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
