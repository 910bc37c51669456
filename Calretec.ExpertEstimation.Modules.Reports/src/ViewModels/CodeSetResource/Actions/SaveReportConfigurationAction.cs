/*
 * Gives the same view's ribbon a save-report-configuration action in the settings-actions group.
 * It places the shared base SaveReportConfigurationAction on this view and adds no logic of its
 * own.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetResource.Actions
{
    /// <summary>
    /// The view id matches the refresh action's, and index 1 sets its place after that action's 0
    /// in the group.
    /// </summary>
    [RibbonOwnerViewId("66519509-324B-4916-9F1E-77B4FDAA5AE0")]
    [RibbonGroup(RibbonGroup.SettingsActions,1)]
    public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Forwards the event broker and the security and edition providers to the base as given.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
