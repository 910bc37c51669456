/*
 * Adds a save-report-configuration ribbon button for the resource code allocations view; saving is
 * done entirely by the shared base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceCodeAllocations.Actions
{
    /// <summary>
    /// This action shares its owner view id with the refresh action and sits on the second line of
    /// the custom actions group, below refresh on the first.
    /// </summary>
    [RibbonOwnerViewId("2357210F-F509-4A77-A544-0DD33077EE2B")]
    [RibbonGroup(RibbonGroup.CUSTOM_ACTIONS, RibbonGroupLinePosition.SECOND)]
    public sealed class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Nothing is added here; the base does all the work.
        /// </summary>
        public SaveReportConfigurationAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider) { }
    }
}
