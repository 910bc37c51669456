/*
 * Makes the grid search action of OpenGridSearchActionTableViewBase available to the independent
 * subcontractor comparison view. All behavior is inherited; the constructor exists only because
 * the base needs an event broker, a security provider and an edition provider.
 */
using DevExpress.Xpf.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// This is the highest of the three GroupViewOptions numbers used in this namespace.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.GroupViewOptions, 2)]
    public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
    {
        public OpenGridSearchAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
