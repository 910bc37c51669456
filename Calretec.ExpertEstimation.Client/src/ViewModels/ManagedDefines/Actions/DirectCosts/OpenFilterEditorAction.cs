/*
 * Puts the filter editor command for the direct cost view's managed defines table on the ribbon,
 * under the editing commands group. OpenFilterEditorActionTableViewBase supplies the behaviour and
 * receives the three providers unchanged.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// This is the only action in its group that gives no number to RibbonGroup; the column chooser
    /// gives 1 and grid search gives 2.
    /// </summary>
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewEditingCommands)]
    public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
    {
        public OpenFilterEditorAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
