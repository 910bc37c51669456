/*
 * Adds a refresh button to the ribbon of the group resource report view by subclassing the shared
 * Reports refresh action. It adds no logic of its own. The attributes alone attach it to the group
 * resource actions group and to an owner view id that the save action also uses.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResource.Actions
{
    /// <summary>
    /// The second argument is 0 here and 1 on the save action in the same group.
    /// </summary>
    [RibbonGroup(RibbonGroup.GroupResourceActions, 0)]
    [RibbonOwnerViewId("71999F4C-5620-4AFA-95FE-83921FC3EA43")]
    public class RefreshDataAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Passes the three services unchanged to the base constructor. The base type must be fully
        /// qualified because this class reuses its simple name.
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
