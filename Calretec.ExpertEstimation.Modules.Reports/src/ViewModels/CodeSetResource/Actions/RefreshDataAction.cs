/*
 * Gives one view's ribbon a data-refresh action in the settings-actions group. Its behaviour comes
 * from the shared base RefreshDataAction, reused here only with new placement attributes.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetResource.Actions
{
    /// <summary>
    /// The same view id is on the save-configuration action, so both share one ribbon; index 0 here
    /// and 1 there set their order in the group.
    /// </summary>
    [RibbonOwnerViewId("66519509-324B-4916-9F1E-77B4FDAA5AE0")]
    [RibbonGroup(RibbonGroup.SettingsActions, 0)]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Passes all three dependencies to the base unchanged and adds no state.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
