/*
 * Exposes the shared save-report-configuration action on the submission schedule ribbon group, for
 * the same owner view as the refresh action, adding nothing beyond its base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubmissionSchedule.Actions
{
    [RibbonGroup(RibbonGroup.SubmissionSchedule, 1)]
    [RibbonOwnerViewId("5093AA90-3D38-453E-9C30-7B72D53D908A")]
    public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// The constructor passes the three dependencies to the base unchanged, so a change to the
        /// base signature must be mirrored here and in the refresh action.
        /// </summary>
        public SaveReportConfigurationAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
