/*
 * Puts the item details action from ShowItemDetailsActionBase on this folder's ribbon view with no
 * added logic. The constructor just forwards its three services.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// Position 0 in CostEstimateViewLhs places it ahead of Restore Layout, which sits at 10 in the
    /// same group.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.CostEstimateViewLhs, 0)]
    public class ShowItemDetailsAction : ShowItemDetailsActionBase
    {
        public ShowItemDetailsAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
