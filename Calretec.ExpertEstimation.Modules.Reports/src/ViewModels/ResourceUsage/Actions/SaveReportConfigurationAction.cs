/*
 * Adds a save-report-configuration ribbon button for the resource usage view, using the shared
 * base class for all its behaviour.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceUsage.Actions
{
    /// <summary>
    /// This view id and the resource usage actions group place the button on the resource usage
    /// view, on the second line of that group.
    /// </summary>
    [RibbonOwnerViewId("F2EB15A2-6E8C-482F-ACF8-1E35498B862A")]
    [RibbonGroup(RibbonGroup.RESOURCE_USAGE_ACTIONS, RibbonGroupLinePosition.SECOND)]
    public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Unlike the sealed resource code allocation actions, this class can be subclassed.
        /// </summary>
        public SaveReportConfigurationAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider) { }
    }
}
