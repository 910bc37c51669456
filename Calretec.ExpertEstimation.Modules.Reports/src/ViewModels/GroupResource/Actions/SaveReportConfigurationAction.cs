/*
 * Exposes the shared save report configuration action on the group resource view's ribbon by
 * subclassing it under the same simple name. Its attributes place it in the same ribbon group and
 * on the same owner view id as the refresh action.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResource.Actions
{
    /// <summary>
    /// The ribbon group argument is 1 here, against 0 on the refresh action in this group.
    /// </summary>
    [RibbonOwnerViewId("71999F4C-5620-4AFA-95FE-83921FC3EA43")]
    [RibbonGroup(RibbonGroup.GroupResourceActions, 1)]
    public class SaveReportConfigurationAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Forwards the event broker, security provider and edition provider unchanged, so all
        /// behaviour comes from the fully qualified base class.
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
