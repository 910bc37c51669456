/*
 * Exposes the shared refresh-data action from the base actions namespace on the submission
 * schedule ribbon group, tied to the owner view id in its attribute; behavior is inherited
 * unchanged.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubmissionSchedule.Actions
{
    /// <summary>
    /// Both submission schedule actions share this group and owner view id and differ only in the
    /// number here, 0 for refresh and 1 for save.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubmissionSchedule, 0)]
    [RibbonOwnerViewId("5093AA90-3D38-453E-9C30-7B72D53D908A")]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Dependencies go straight to the base constructor; the subclass keeps no state of its
        /// own.
        /// </summary>
        public RefreshDataAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
