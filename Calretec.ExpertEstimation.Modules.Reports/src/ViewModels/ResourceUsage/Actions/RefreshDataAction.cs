/*
 * Subclasses the shared refresh action for an owner view id different from the Resource actions'
 * id, and adds no members of its own.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceUsage.Actions
{
    /// <summary>
    /// Both attributes apply no matter which is listed first; this class uses the
    /// ReportsResourceUsage group with 0.
    /// </summary>
    [RibbonOwnerViewId("F2EB15A2-6E8C-482F-ACF8-1E35498B862A")]
    [RibbonGroup(RibbonGroup.ReportsResourceUsage, 0)]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Takes the same dependencies as the Resource RefreshDataAction and forwards them
        /// unchanged to the base.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
