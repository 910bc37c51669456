/*
 * Attaches the column chooser behavior of OpenColumnChooserActionTableViewBase to the independent
 * subcontractor comparison view. No logic is added here; the constructor forwards the event
 * broker, the security provider and the edition provider, in that order.
 */
using DevExpress.Xpf.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// GroupViewOptions holds three actions in this namespace: the filter editor at 0, this one at
    /// 1 and grid search at 2.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.GroupViewOptions, 1)]
    public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
    {
        public OpenColumnChooserAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
